/*
 * Asks the player to turn push notifications on when their saved settings say they are off. The
 * settings controller comes in through the constructor, and the API and player settings come in
 * through Setup, which must run before execution. If notifyEnabled is false, the settings
 * controller's enable-notification window task runs as a child. Otherwise the task succeeds at
 * once and shows nothing.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationOfferEnableTask : PushNotificationTask
    {
        private ISettingsController _settingsController;
        private IPlayerSettings _playerSettings;

        public PushNotificationOfferEnableTask([NotNull] ISettingsController settingsController)
        {
            if (settingsController == null)
            {
                throw new ArgumentNullException(nameof(settingsController));
            }

            _settingsController = settingsController;
        }

        public void Setup([NotNull] IUtNotificationsApi notificationsApi, [NotNull] IPlayerSettings playerSettings)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            if (playerSettings == null)
            {
                throw new ArgumentNullException(nameof(playerSettings));
            }

            _notificationsApi = notificationsApi;
            _playerSettings = playerSettings;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // Only the player's stored preference is read here, not the plugin's
                // NotificationsEnabled or NotificationsAllowed state.
                if (!_playerSettings.notifyEnabled)
                {
                    Trace("Show push notifications settings window");
                    // The child window's result decides completion; a failure is reported as
                    // SHOW_ENABLE_NOTIFICATION_WINDOW_FAILED.
                    ExecuteChildTaskAndComplete(_settingsController.CreateShowEnableNotifyWindowTask(),
                        PushNotificationErrorCode.SHOW_ENABLE_NOTIFICATION_WINDOW_FAILED,
                        "Show enable notification window failed",
                        Localization.Generated.Lang.pushNotificationErrorOfferEnableFailedMsg);
                    // This return keeps the Succeed below from completing the task, so the child
                    // window task's outcome decides completion instead.
                    return;
                }

                Succeed();
            }
        }

        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Clears the controller, the settings and the API so that the disposed task holds no
        /// references.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _settingsController = null;
            _playerSettings = null;
            _notificationsApi = null;
        }
    }
}
