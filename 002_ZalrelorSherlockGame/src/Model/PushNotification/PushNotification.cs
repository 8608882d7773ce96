/*
 * Model of a scheduled push notification. The constructor stores the id, title, text, show time
 * and user-data dictionary without checks, and the read-only properties return them as given.
 */
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Model.PushNotification
{
	/// <summary>
	/// PUSH-уведомление.
	/// </summary>
	public class PushNotification : Model, IPushNotification
	{
		/// <summary>
		/// Id.
		/// </summary>
		private int _id;
		/// <summary>
		/// Заголовок.
		/// </summary>
		private string _title;
		/// <summary>
		/// Текст.
		/// </summary>
		private string _text;
		/// <summary>
		/// Время, когда необходимо показать PUSH.
		/// </summary>
		private DateTime _timeShow;
		/// <summary>
		/// Пользовательские данные.
		/// </summary>
		private Dictionary<string, string> _userData;

		public PushNotification(int id, string title, string text, DateTime timeShow,
								Dictionary<string, string> userData)
		{
			_id = id;
			_title = title;
			_text = text;
			_timeShow = timeShow;
			// The dictionary is stored by reference, so changes the caller makes afterwards show
			// through userData.
			_userData = userData;
		}

		public int id => _id;

		public string title => _title;

		public string text => _text;

		public DateTime timeShow => _timeShow;

		public Dictionary<string, string> userData => _userData;

		public override string ToString()
			=> $"PushNotification{{id={_id}, title={_title}, text={_text}, timeShow={_timeShow}, userData={_userData}}}";

		protected override void DoManagedDispose()
		{
			// Disposal resets every field to its default value.
			_id = 0;
			_title = null;
			_text = null;
			_timeShow = default(DateTime);
			_userData = null;
		}
	}
}
