using System;
using Zalrelor.Sherlock.Game.Model.Investigation;

namespace Zalrelor.Sherlock.Game.Model.PushNotification
{
	/// <summary>
	/// Id активного PUSH-уведомления.
	/// </summary>
	public static class PushNotificationId
	{
		/// <summary>
		/// Шаг для генерации ID.
		/// </summary>
		private const int STEP = 10000;

		/// <summary>
		/// Возвращает ID уведомления о восстановлении жизней.
		/// </summary>
		public static int GetRestoreLives() => 1;

		/// <summary>
		/// Возвращает ID уведомления о заверешении действия.
		/// </summary>
		public static int GetActionTimerComplete(IMissionAction action)
		{
			// An action without a parent mission maps to mission number 0.
			var mission = action.parent;
			var missionNum = mission == null ? 0 : mission.num;
			// Gives one id per mission for this type. A new timer for the same mission reuses the
			// id of the earlier one.
			return GetIdByParam(PushNotificationType.ActionTimerComplete, missionNum);
		}

		public static int GetFirstReturningNotify(int notifyNum)
			=> GetIdByParam(PushNotificationType.FirstReturningNotify, notifyNum);

		public static int GetCommonReturningNotify(int notifyNum)
			=> GetIdByParam(PushNotificationType.CommonReturningNotify, notifyNum);

		/// <summary>
		/// Возвращает ID.
		/// </summary>
		/// <param name="type">Тип.</param>
		/// <param name="id">ID</param>
		private static int GetIdByParam(PushNotificationType type, int id)
		{
			// The number must stay below STEP so that ids of different types never overlap. With
			// 10000 or more, it would run into the next type's range.
			if (id >= STEP)
			{
				throw new ArgumentOutOfRangeException(nameof(id), $"id greater than {STEP}");
			}

			// Example: a type with value 2 and number 5 gives 2 * 10000 + 5 = 20005.
			return (int)type * STEP + id;
		}
	}
}
