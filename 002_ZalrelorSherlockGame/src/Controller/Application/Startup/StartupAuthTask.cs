/*
 * Startup task that authenticates with the auth service and copies the returned player profile,
 * tutorial data and inventory into the shared player model. Execution only starts the request, and
 * the task finishes in the callback. It succeeds when the response has no error and contains a
 * player, and otherwise fails with STARTUP_AUTH_FAILED and a localized message. For a new user it
 * also turns notifications on in settings when the platform already allows them.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Service.EndPoint;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup
{
    public class StartupAuthTask : TaskBase
    {
        private IPushNotificationController _notificationController;
        private ISettingsController _settingsController;
        private IAuthService _authService;
        private IPlayer _player;

        #region Constructors

        public StartupAuthTask(
            [NotNull] Service.EndPoint.Auth.IAuthService authService,
            [NotNull] IPushNotificationController notificationController,
            [NotNull] ISettingsController settingsController,
            [NotNull] IPlayer player)
        {
            if (authService == null)
                throw new ArgumentNullException(nameof(authService));

            if (notificationController == null)
                throw new ArgumentNullException(nameof(notificationController));

            if (settingsController == null)
                throw new ArgumentNullException(nameof(settingsController));

            if (player == null)
                throw new ArgumentNullException(nameof(player));

            _authService = authService;
            _notificationController = notificationController;
            _settingsController = settingsController;
            _player = player;
        }

        #endregion

        #region Methods

        protected override string errorDomain => ApplicationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Application;

        protected override void DoExecute()
        {
            // Completion is asynchronous: the task stays running until the auth service invokes
            // the callback.
            _authService.Auth(OnAuthComplete);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _notificationController = null;
            _settingsController = null;
            _authService = null;
            _player = null;
        }

        private void OnAuthComplete(IResult<Model.Response.Auth.AuthResponseData> authResult)
        {
            // A callback arriving outside the working phase is ignored, so a late response does
            // not update the player or complete the task again.
            if (!isWorkingPhase)
                return;

            // Both conditions are needed: a response without an error but with no player still
            // counts as a failure.
            if (authResult.error == null && authResult.data?.player != null)
            {
                var data = authResult.data;
                var player = data.player;

                _player.Update(player, data.tutorial);
                // A missing inventory is replaced by an empty array, so the inventory is updated
                // to empty rather than passed null.
                _player.inventory.Update(data.inventory ?? Array.Empty<Model.Player.Inventory.InventoryItemData>());

                if (data.isNewUser)
                {
                    // The setting is changed only for new users whose notifications are already
                    // allowed; for everyone else it is left untouched.
                    if (_notificationController.IsNotificationsAllowed())
                    {
                        _settingsController.SetNotifyEnabled(true);
                    }
                }

                Succeed();

                return;
            }

            // The service error, which is null when only the player is missing, is passed along as
            // the cause.
            FailWith(
                ApplicationErrorCode.STARTUP_AUTH_FAILED,
                $"Startup auth failed",
                Localization.Generated.Lang.applicationErrorStart,
                authResult.error);
        }

        #endregion
    }
}
