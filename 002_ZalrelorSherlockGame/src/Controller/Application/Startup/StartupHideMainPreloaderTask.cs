/*
 * Startup task, marked obsolete, that hides the main preloader view through the UI controller and
 * succeeds immediately.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup
{
    [Obsolete("Теперь это делает задача показа экран старта через UIController")]
    public class StartupHideMainPreloaderTask : TaskBase
    {
        private IUIController _uiController;
        private IPreloaderView _preloader;

        public StartupHideMainPreloaderTask(
            [NotNull] IUIController uiController)
        {
            if (uiController == null)
                throw new ArgumentNullException(nameof(uiController));

            _uiController = uiController;
            // The preloader is looked up once at construction, so a missing UI view or main
            // preloader makes the constructor throw ArgumentException instead of failing during
            // execution.
            _preloader = uiController.uiView?.mainPreloader;

            if (_preloader == null)
                throw new ArgumentException("Main preloader is not set", nameof(uiController));
        }

        protected override void DoExecute()
        {
            // The controller itself is passed as the owner along with a caller label, and the
            // final false is passed through unchanged.
            _uiController.HidePreloader(_preloader, _uiController, "HideMainPreloaderTask#DoExecute", false);
            Succeed();
        }

        protected override string errorDomain => ApplicationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Application;

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _uiController = null;
            _preloader = null;
        }
    }
}
