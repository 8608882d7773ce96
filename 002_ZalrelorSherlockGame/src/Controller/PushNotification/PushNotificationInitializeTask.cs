/*
 * Starts the notifications plugin and connects the application's state handler. The constructor
 * takes the controller and the state manager, and Setup takes the API, the handler and the plugin
 * options. DoExecute uses them in order: it initializes the plugin only if the plugin reports that
 * it is not initialized, then registers the state handler, tells the controller, and succeeds. If
 * the plugin fails to initialize, the task ends with INITIALIZE_FAILED before anything is
 * registered.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationInitializeTask : PushNotificationTask
    {
        private bool _willHandleReceivedNotifications;
        private int _startId;
        private bool _incrementalId;

        private IApplicationStateHandler _stateHandler;
        private IPushNotificationController _notificationController;
        private IApplicationStateManager _stateManager;

        public PushNotificationInitializeTask([NotNull] IPushNotificationController notificationController,
            [NotNull] IApplicationStateManager stateManager)
        {
            this._notificationController = notificationController
                ?? throw new ArgumentNullException(nameof(notificationController));
            this._stateManager = stateManager ?? throw new ArgumentNullException(nameof(stateManager));
        }

        public void Setup([NotNull] IUtNotificationsApi notificationsApi,
            [NotNull] IApplicationStateHandler stateHandler,
            bool willHandleReceivedNotifications,
            int startId = 0, bool incrementalId = false)
        {
            this._notificationsApi = notificationsApi
                ?? throw new ArgumentNullException(nameof(notificationsApi));
            this._stateHandler = stateHandler ?? throw new ArgumentNullException(nameof(stateHandler));
            this._willHandleReceivedNotifications = willHandleReceivedNotifications;
            // startId and incrementalId go to the plugin's Initialize unchanged, with defaults of
            // 0 and false.
            this._startId = startId;
            this._incrementalId = incrementalId;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // When isInitialized is already true, Initialize is skipped. The handler
                // registration and the controller callback below still run on every execution.
                if (!_notificationsApi.isInitialized)
                {
                    if (!_notificationsApi.Initialize(_willHandleReceivedNotifications, _startId, _incrementalId))
                    {
                        FailWith(PushNotificationErrorCode.INITIALIZE_FAILED,
                            $"Can't initialize UTNotifications",
                            Localization.Generated.Lang.pushNotificationErrorInitializeFailedMsg);
                        // Returning here leaves the state handler unregistered and the controller
                        // not told when initialization fails.
                        return;
                    }
                }

                _stateManager.AddStateHandler(_stateHandler);

                _notificationController.OnNotificationInitialized();

                Succeed();
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _notificationController = null;
            _notificationsApi = null;
            _stateManager = null;
            _stateHandler = null;
            _willHandleReceivedNotifications = false;
            _startId = 0;
            _incrementalId = false;
        }
    }
}
