/*
 * Loads a scene asynchronously in single mode through a coroutine and succeeds when the load
 * operation reports done. DoExecute starts the coroutine and keeps its handle. DoInterrupt stops
 * the coroutine if the handle is still held, and OnComplete drops the handle so a finished
 * coroutine is not interrupted later.
 */
using System;
using System.Collections;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine.SceneManagement;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public class LoadSceneTask : ResourceTask
    {
        private ISceneManager _sceneManager;
        private String _scenePath;

        private ICoroutineRunner _coroutineRunner;
        
        /// <summary>
        /// Kept only so the coroutine can poll isDone; cleared on dispose.
        /// </summary>
        private IAsyncOperation _operation;
        private ICoroutine _loadCoroutine;

        public LoadSceneTask([NotNull] ISceneManager sceneManager, [NotNull] String scenePath, [NotNull] ICoroutineRunner coroutineRunner)
        {
            if (sceneManager == null)
            {
                throw new ArgumentNullException(nameof(sceneManager));
            }
            // Empty paths are rejected as well as null ones.
            if (String.IsNullOrEmpty(scenePath))
            {
                throw new ArgumentNullOrEmptyException(nameof(scenePath), scenePath);
            }
            if (coroutineRunner == null)
            {
                throw new ArgumentNullException(nameof(coroutineRunner));
            }

            _sceneManager = sceneManager;
            _scenePath = scenePath;
            _coroutineRunner = coroutineRunner;
        }

        #region ResourceTask implementation

        protected override void DoExecute()
        {
            this._loadCoroutine = _coroutineRunner.InvokeCoroutine(this.LoadScene());
        }

        protected override void DoInterrupt()
        {
            if(_loadCoroutine != null)
            {
                _coroutineRunner.InterruptCoroutine(this._loadCoroutine);
                _loadCoroutine = null;
            }
        }

        /// <summary>
        /// Clearing the handle first makes a later DoInterrupt do nothing once the task has
        /// completed.
        /// </summary>
        protected override void OnComplete()
        {
            _loadCoroutine = null;
            base.OnComplete();
        }

        protected override void DoManagedDispose()
        {
            _loadCoroutine = null;

            _sceneManager = null;
            _scenePath = null;
            _coroutineRunner = null;
            _operation = null;
        }

        #endregion
        
        #region Private methods

        private IEnumerator LoadScene()
        {

            _operation = _sceneManager.AsyncLoadScene(_scenePath, LoadSceneMode.Single);
            // A null operation means the scene manager did not start a load, so the task fails
            // with lostData and the coroutine ends.
            if (_operation == null)
            {
                FailWith(CommonErrorCode.lostData, $"Load scene <{this._scenePath}> failed", Lang.resourceErrorLoadFailedMsg);
                yield break;
            }

            // The operation is polled once per frame with no progress reported, and Succeed runs
            // on the first frame that isDone is true.
            while (!_operation.isDone)
            {
                yield return null; // wait next frame
            }

            this.Succeed();
        }

        #endregion
    }
}
