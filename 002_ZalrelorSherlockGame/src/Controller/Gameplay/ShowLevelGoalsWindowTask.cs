/*
 * Shows the level goals window: preparation loads each goal's icon sprite, then the window is
 * filled with the goal list and opened with the level-goals animations and Hide cover mode. After
 * the base execution, a coroutine waits one second, sends "Ready" to every registered listener,
 * waits another second and closes the window. Interrupting the task stops that coroutine, so no
 * event or Close follows an interrupt. Listeners are kept in a lazily created invocation list that
 * managed disposal disposes.
 */
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Audio;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class ShowLevelGoalsWindowTask : ShowWindowTask<IUILevelGoalsWindow>, IShowLevelGoalsWindowTask
    {
        private const float SHOW_TIME = 2f;

        private IResourceController _resourceController;
        private IModelList<IGoal> _goals;
        private ICoroutineRunner _coroutineRunner;
        private IAsyncManager _asyncManager;
        
        /// <summary>
        /// Handle of the running ShowProceed coroutine; null before execution, after it finishes,
        /// or after an interrupt stops it.
        /// </summary>
        private ICoroutine _routine;

        /// <summary>
        /// Created only when the first listener is added, so removal and dispatch use null checks.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private InvocationList<Action<string>> _eventInvocationList;

        public ShowLevelGoalsWindowTask(
            [NotNull] IResourceController resourceController,
            [NotNull] IWindowController windowController,
            [NotNull] IAudioController audioController,
            [NotNull] IUIAnimationFactory animationFactory,
            [NotNull] IAsyncManager asyncManager,
            [NotNull] ICoroutineRunner coroutineRunner)
            : base(windowController, audioController, animationFactory)
        {
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
            if (asyncManager == null) throw new ArgumentNullException(nameof(asyncManager));
            if (coroutineRunner == null) throw new ArgumentNullException(nameof(coroutineRunner));
            if (windowController == null) throw new ArgumentNullException(nameof(windowController));

            _resourceController = resourceController;
            _coroutineRunner = coroutineRunner;
            _asyncManager = asyncManager;
        }
        #region Описание задачи

        protected override LogSection defaultLogSection => LogSection.Gameplay;
        public override CoverMode coverMode => CoverMode.Hide;

        protected override string errorDomain => WindowErrorCode.domain;
        #endregion

        /// <summary>
        /// Goals are used twice: for icon loading in CreatePrepareTask and for filling the window
        /// in DoSetupWindow.
        /// </summary>
        public void Setup([NotNull] IUILevelGoalsWindow window, [NotNull] IModelList<IGoal> goals)
        {
            if (window == null) throw new ArgumentNullException(nameof(window));
            if (goals == null) throw new ArgumentNullException(nameof(goals));
            
            _goals = goals;

            SetupComplete(window);
        }

        #region Events

        public void AddEventListener(Action<string> listener)
        {
            if (_eventInvocationList == null)
            {
                _eventInvocationList = new InvocationList<Action<string>>();
            }

            _eventInvocationList.Add(listener);
        }

        public void RemoveEventListener(Action<string> listener)
        {
            // Does nothing when no listener has ever been added.
            _eventInvocationList?.Remove(listener);
        }

        #endregion

        #region Открытие / закрытие

        protected override ITask<object> CreateOpenAnimation()
        {
            return _uiAnimationFactory.CreateOpenLevelGoalsWindowAnimation(_window);
        }

        protected override ITask<object> CreateCloseAnimation()
        {
            return _uiAnimationFactory.CreateCloseLevelGoalsWindowAnimation(_window);
        }

        #endregion

        protected override void DoManagedDispose()
        {
            _windowController = null;
            _window = null;
            _coroutineRunner = null;
            _resourceController = null;
            _goals = null;
            _asyncManager = null;
            _eventInvocationList?.Dispose();
            _eventInvocationList = null;
        }

        #region Подготовка

        /// <summary>
        /// Queues one sprite load with weight 1 per goal whose icon resource and asset are both
        /// set. Example: three goals where one lacks iconRes give a sequence of two loads. Null is
        /// returned when no loads are queued.
        /// </summary>
        protected override ITask<object> CreatePrepareTask()
        {
            var goals = _goals;
            var taskSequence = new TaskSequence();
            var goalCount = goals.count;
            for (var i = 0; i < goalCount; i++)
            {
                var goalRes = goals[i].iconRes;
                var asset = goalRes?.asset;
                if (asset != null)
                {
                    taskSequence.Add(_resourceController.CreateLoadResource<ISprite>(asset), 1);
                }
            }
            
            if (taskSequence.size <= 0) return null;
            return taskSequence;
        }
        #endregion

        protected override void DoSetupWindow()
        {
            _window.SetGoals(_goals);
        }

        /// <summary>
        /// Base interruption runs first; stopping the coroutine afterwards prevents the later
        /// "Ready" dispatch and Close.
        /// </summary>
        protected override void DoInterrupt()
        {
            base.DoInterrupt();

            if (_routine != null)
            {
                _coroutineRunner.InterruptCoroutine(_routine);
                _routine = null;
            }

        }

        protected override void DoExecute()
        {
            base.DoExecute();
            
            // The coroutine starts only after base execution; its handle is kept so DoInterrupt
            // can stop it.
            _routine = _coroutineRunner.InvokeCoroutine(ShowProceed());
        }
        
        /// <summary>
        /// Two seconds in total: "Ready" is sent at one second and the window closes at two.
        /// </summary>
        private System.Collections.IEnumerator ShowProceed()
        {
            yield return _asyncManager.WaitForSeconds(1);
            
            _eventInvocationList?.Invoke(DispatchReady);

            yield return _asyncManager.WaitForSeconds(1);
            // Cleared before Close so a later interrupt does not try to stop a finished coroutine.
            _routine = null;
            Close();
        }

        /// <summary>
        /// Passed to the invocation list, which calls it once per listener with that listener as
        /// the argument.
        /// </summary>
        private void DispatchReady(Action<string> action)
        {
            action.Invoke("Ready");
        }
    }
}
