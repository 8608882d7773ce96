/*
 * Holds the current scene view and builds scene tasks for it. Setup stores the task factory and
 * must run before any Create method is used. InitScene finds the scene view, sets it up and
 * assigns it to view. Every assignment of a different view runs the registered scene-change
 * callbacks, including the null assignment made during disposal. The Create methods check that
 * setup has happened and pass their arguments straight to the task factory.
 */
using System;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Support.Attribute;

using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.View.Scene
{
    public class SceneViewController : Controller, ISceneViewController
    {
        #region Properties

        private ISceneView _view;

        /// <summary>
        /// The setter compares by reference and notifies only on a change, so assigning the same
        /// view twice runs no callbacks.
        /// </summary>
        public ISceneView view
        {
            get => this._view;
            set
            {
                if (this._view != value)
                {
                    this._view = value;
                    // The list exists only after the first AddSceneDidChangeCallback, so this is a
                    // no-op while no listener has been added.
                    this._sceneDidChangeCallbackList?.Invoke(action => action());
                }
            }
        }

        protected override LogSection defaultLogSection => LogSection.Scene;

        #endregion

        #region Private fields
        
        [DisposeMode(DisposeModeType.Required)]
        private CallbackList<Action> _sceneDidChangeCallbackList;
        
        [DisposeMode(DisposeModeType.Required)]
        private ISceneViewTaskFactory _taskFactory;
        
        #endregion

        /// <summary>
        /// A null factory throws before anything is stored, so setup is never completed without a
        /// factory.
        /// </summary>
        public void Setup(ISceneViewTaskFactory taskFactory)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            this._taskFactory = taskFactory;

            this.SetupComplete();
        }

        public void InitScene()
        {
            var sceneView = EntityBehaviourUtil.GetEntityBehaviour<ISceneView>(false);

            // A scene with no scene view fails here instead of leaving view null.
            if (sceneView == null)
            {
                throw new InvalidOperationException("Scene view is not found");
            }

            // The view is set up before it is assigned, so callbacks fired by the setter see a
            // ready view.
            sceneView.Setup();
            
            this.view = sceneView;
        }

        public void AddSceneDidChangeCallback(Action callbackAction)
        {
            // Null callbacks are ignored, and the list is created lazily on the first real
            // callback.
            if (callbackAction != null)
            {
                if (this._sceneDidChangeCallbackList == null)
                {
                    this._sceneDidChangeCallbackList = new CallbackList<Action>();
                }
                
                this._sceneDidChangeCallbackList.Add(callbackAction);
            }
        }

        public void RemoveSceneDidChangeCallback(Action callbackAction)
        {
            if (callbackAction != null)
            {
                this._sceneDidChangeCallbackList?.Remove(callbackAction);
            }
        }

        public ITask<object> CreateSetActive(string viewName, bool value)
        {
            if (string.IsNullOrEmpty(viewName))
            {
                throw new ArgumentNullOrEmptyException(nameof(viewName), viewName);
            }

            // This checks the factory field directly and throws InvalidOperationException when
            // Setup has not run.
            if (this._taskFactory == null)
            {
                throw new InvalidOperationException($"Controller hasn't been setup yet!");
            }
            
            return this._taskFactory.CreateSetActive(viewName, value);
        }

        public ITask<object> CreateSetTo(string viewName, string pointUid)
        {
            // Guards the forward below, which needs the factory that Setup stores.
            this.CheckIsSetupCompleted();
            return this._taskFactory.CreateSetTo(viewName, pointUid);
        }
        
        public ITask<object> CreateMoveToPoint(string viewName, string pointUid, float timeSeconds)
        {
            this.CheckIsSetupCompleted();
            return this._taskFactory.CreateMoveToPoint(viewName, pointUid, timeSeconds);
        }
        
        public ITask<object> CreateMoveTo(string viewName, Vector3 position, float timeSeconds)
        {
            this.CheckIsSetupCompleted();
            return this._taskFactory.CreateMoveTo(viewName, position, timeSeconds);
        }

        protected override void DoManagedDispose()
        {
            // Clearing view first fires the callbacks while the callback list still exists;
            // disposing the list first would leave listeners unnotified.
            this.view = null;
            
            this._taskFactory?.Dispose();
            this._taskFactory = null;
            
            this._sceneDidChangeCallbackList?.Dispose();
            this._sceneDidChangeCallbackList = null;
        }
    }
}
