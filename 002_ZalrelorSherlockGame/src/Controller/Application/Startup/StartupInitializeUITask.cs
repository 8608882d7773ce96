/*
 * Startup task that tells both UI controllers their view is ready and activates the location
 * screen, or fails with a UI-domain error when no view exists.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup
{
    public class StartupInitializeUITask : Task<object>
    {
        private IUIController _uiController;
        private IGameUIController _gameUIController;

        public StartupInitializeUITask(
            [NotNull] IUIController uiController,
            [NotNull] IGameUIController gameUIController)
        {
            if (uiController == null)
                throw new ArgumentNullException(nameof(uiController));

            if (gameUIController == null)
                throw new ArgumentNullException(nameof(gameUIController));

            _uiController = uiController;
            _gameUIController = gameUIController;
        }

        protected override void DoManagedDispose()
        {
            _uiController = null;
            _gameUIController = null;
        }

        protected override void DoExecute()
        {
            // The view is read at execution time, not in the constructor, so it only has to exist
            // once this task runs.
            var view = _uiController.uiView;

            if (view != null)
            {
                // Вызываем методы, которые связаны с готовностью менеджера и представления
                _uiController.OnReadyUIView();
                // The general UI controller is notified before the gameplay UI controller, and the
                // location screen is activated only after both.
                _gameUIController.OnReadyUIView();
                view.locationScreen.SetActive(true);

                Succeed();
            }
            else
            {
                // Unlike the other startup tasks, this one fails under the UI error domain with
                // NOT_DEFINED and a localized message instead of an application code.
                Fail(new Error(
                    UIErrorCode.domain,
                    UIErrorCode.NOT_DEFINED,
                    "UiController#uiView is Null",
                    Lang.uiErrorNotDefinedMsg.ToString(),
                    null));
            }
        }

        protected override void DoInterrupt()
        {
        }
    }
}
