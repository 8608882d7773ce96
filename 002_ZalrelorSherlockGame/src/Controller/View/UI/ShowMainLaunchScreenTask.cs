/*
 * Shows the main launch screen and waits for the player either to start the game or to log in with
 * Facebook. Setup must be called before execution, or DoExecute fails the task. DoExecute finds
 * the view and sets its state from whether Facebook info carries a user uid. It then shows the
 * preloader, reports the application start and subscribes to the view's two triggers. The launch
 * trigger succeeds the task. The login trigger runs a child login task whose result either marks
 * the view connected or goes to the error handler. On completion the preloader shown for the
 * stored view is hidden again.
 */
using System;

using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Facebook;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Preloader;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    public class ShowMainLaunchScreenTask : TaskBase
    {
        #region Поля и свойства

        /// <summary>
        /// Контроллер UI.
        /// </summary>
        private IUIController _uiController;
        /// <summary>
        /// Контроллер Facebook.
        /// </summary>
        private IFacebookController _fbController;
        /// <summary>
        /// Обработчик ошибок.
        /// </summary>
        private IErrorHandler _errorHandler;
        /// <summary>
        /// Вью.
        /// </summary>
        private IMainLaunchScreenView _view;

        protected override string errorDomain
        {
            get
            {
                return UIErrorCode.domain;
            }
        }
        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.UI;
            }
        }
        #endregion
      
        public ShowMainLaunchScreenTask([NotNull] IUIController uiController, [NotNull] IFacebookController fbController, 
            [NotNull] IErrorHandler errorHandler)
        {
            if (uiController == null) throw new ArgumentNullException("uiController");
            if (fbController == null) throw new ArgumentNullException("fbController");
            if (errorHandler == null) throw new ArgumentNullException("errorHandler");

            this._uiController = uiController;
            this._fbController = fbController;
            this._errorHandler = errorHandler;
        }

        /// <summary>
        /// Takes no arguments and only marks setup as done, which DoExecute requires.
        /// </summary>
        public void Setup()
        {
            this.SetupComplete();
        }

        protected override void DoExecute()
        {
            // Without a prior Setup call, CheckIsSetupCompletedOrFail fails the task and execution
            // stops here.
            if (!this.CheckIsSetupCompletedOrFail())
            {
                return;
            }

            var screenView = this._uiController.uiView?.mainLaunchScreenView;
              
            if (screenView != null)
            {
                this._view = screenView;
                
                // Both a null info and a null uid give FacebookNotConnected; for example, info
                // present with userUid null still counts as not connected.
                this._view.state = this._fbController.info?.userUid == null ? MainLaunchScreenViewState.FacebookNotConnected : MainLaunchScreenViewState.FacebookConnected;

                // The task and its reason are passed as the preloader's owner; OnComplete passes
                // the same pair to HidePreloader.
                this._uiController.ShowPreloader(screenView, this, this.GetReason());
                this._uiController.OnApplicationStarted();
                
                this.AddTrigger(this._view.facebookLoginTrigger, this.OnFbLoginTriggered);
                this.AddTrigger(this._view.launchTrigger, this.OnLaunchTriggered);
            }
            else
            {
                // _view stays null on this path, so OnComplete skips hiding the preloader.
                this.FailWith(UIErrorCode.REQUIRED_VIEW_NOT_DEFINED, "Main Launch Screen not found", Lang.uiErrorRequiredViewNotDefinedMsd);
            }
        }
        
        protected override void OnComplete()
        {
            base.OnComplete();

            // _view is set only when the screen view was found in DoExecute.
            if (this._view != null)
            {
                this._uiController.HidePreloader(this._view, this, this.GetReason());
            }
        }

        protected override void DoInterrupt()
        {
        }
        protected override void DoManagedDispose()
        {
            this._uiController = null;
            this._fbController = null;
            this._errorHandler = null;
            this._view = null;
        } 

        private void OnLaunchTriggered(ITrigger trigger)
        {
            // Triggers arriving outside the working phase, such as after completion, are ignored.
            if (this.isWorkingPhase)
            {
                this.Succeed();
            }
        }

        private void OnFbLoginTriggered(ITrigger trigger)
        {
            if (this.isWorkingPhase)
            {
                // Each login trigger starts a new child login task, and its result is delivered to
                // OnFbLogin.
                this.ExecuteChildTask(this._fbController.CreateLogIn(), this.OnFbLogin);
            }
        }

        private void OnFbLogin(ITaskResult<ITask<object>, object> res)
        {
            // The result is dropped if the task has left the working phase while the login was
            // running.
            if (!this.isWorkingPhase) return;
            
            if (res.error == null)
            {
                this._view.state = MainLaunchScreenViewState.FacebookConnected;
            }
            else
            {
                // A failed login does not end the task; the view state is left unchanged and the
                // launch screen stays active.
                this._errorHandler.HandleError(res.error);
            }
        }
    }
}
