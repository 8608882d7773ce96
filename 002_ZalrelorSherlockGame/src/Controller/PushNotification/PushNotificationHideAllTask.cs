/*
 * Task that hides every notification already shown, by calling HideAllNotifications on the API
 * passed to Setup. DoExecute calls it and succeeds only after the setup and initialization checks
 * pass; a failed check is handled by those base-class helpers, and interrupting does nothing.
 */
using System;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
	/// <summary>
	/// Скрывает все показанные уведомления.
	/// </summary>
	public class PushNotificationHideAllTask : PushNotificationTask
	{
		public void Setup([NotNull] IUtNotificationsApi notificationsApi)
		{
			if (notificationsApi == null) throw new ArgumentNullException("notificationsApi");

			_notificationsApi = notificationsApi;

			SetupComplete();
		}

		protected override void DoExecute()
		{
			if (CheckIsSetupCompletedOrFail() && CheckIsInitializedOrFail())
			{
				_notificationsApi.HideAllNotifications();
				Succeed();
			}
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_notificationsApi = null;
		}
	}
}
