/*
 * Startup task that initializes push notifications, first switching them off if they are currently
 * on. The switch-off runs as a task started directly and kept in a field, so that it can be
 * interrupted and its callback matched. When it succeeds, initialization runs as a child whose
 * result completes this task. Failures of either step map to separate application error codes.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup {
  public class StartupPushNotificationsInitializeTask : TaskBase {
    private IPushNotificationController _pushNotificationController;
    /// <summary>
    /// Holds the switch-off task only while it runs; it is cleared when its result is accepted.
    /// </summary>
    private ITask<bool> _pushNotificationSetEnabled;

    public StartupPushNotificationsInitializeTask(
        [NotNull] IPushNotificationController pushNotificationController) {
      if (pushNotificationController == null) {
        throw new System.ArgumentNullException(nameof(pushNotificationController));
      }
      
      _pushNotificationController = pushNotificationController;
    }

    protected override string errorDomain => ApplicationErrorCode.domain;
    protected override LogSection defaultLogSection => LogSection.Application;

    protected override void DoExecute() {
      if (_pushNotificationController.IsNotificationsOn()) {
        SetNotificationsDisable();
      } else {
        InitializeAndComplete();
      }
    }

    protected override void DoInterrupt() {
      // Only the switch-off task is interrupted here; the null check covers the case where it has
      // finished or never started.
      _pushNotificationSetEnabled?.Interrupt();
    }

    protected override void DoManagedDispose() {
      _pushNotificationController = null;
      _pushNotificationSetEnabled = null;
    }

    private void SetNotificationsDisable() {
      var task = _pushNotificationController.CreatePushNotificationSetEnabled(false);
      _pushNotificationSetEnabled = task;
      // Started with Execute rather than as a child task, so this field is the only handle on it.
      task.Execute(OnSetNotificationsEnabledComplete);
    }

    private void OnSetNotificationsEnabledComplete(ITaskResult<ITask<bool>,bool> res) {
      // Drops results from the wrong task, or any result once the working phase has ended.
      if (!isWorkingPhase || res.task != _pushNotificationSetEnabled) return;
      
      _pushNotificationSetEnabled = null;
      if (res.error == null) {
        InitializeAndComplete();
      } else {
        FailWith(ApplicationErrorCode.STARTUP_NOTIFICATION_SET_STATUS_FAILED, "Change notifications status failed", Lang.applicationErrorStartupNotificationSetStatusFailedMsg,
                 res.error);
      }
    }
    
    private void InitializeAndComplete() {
      Trace("Initialize Push notifications");
      // Initialization is requested with true and always runs, whether or not notifications were
      // switched off first.
      var task = _pushNotificationController.CreatePushNotificationInitialize(true);
      ExecuteChildTaskAndComplete(task, ApplicationErrorCode.INITIALIZE_PUSH_NOTIFICATIONS_FAILED, "Initialize notifications failed", Lang.applicationErrorStartupInitializeNotificationsFailedMsg);
    }
  }
}
