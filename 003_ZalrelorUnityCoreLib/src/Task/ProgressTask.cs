using System;
using Zalrelor.UnityCoreLib.Core.Callback;

namespace Zalrelor.UnityCoreLib.Task
{
	/// <summary>
	/// Базовый класс для таск, которые могут показывать прогесс выполнения.
	/// </summary>
	public abstract class ProgressTask<TResultData> : Task<TResultData>, IProgressTask<TResultData>
	{
		#region - Vars
		/// <summary>
		/// Текущий прогресс.
		/// </summary>
		private float _progress;

		/// <summary>
		/// Хандлер события, которое вызывается при обновлении прогресса.
		/// </summary>
		private CallbackList<TaskProgressChangedCallback<TResultData>> _progressChangedCallback;
		#endregion

		#region - Properies -
		/// <summary>
		/// Текущий прогресс выполнения.
		/// </summary>
		public float progress
		{
			get { return _progress; }
		}
		#endregion

		#region - Public methods -
		/// <summary>
		/// Добавляет обработчик обновления прогресса.
		/// </summary>
		public void AddOnProgressChangedCallback(TaskProgressChangedCallback<TResultData> value)
		{
			if (value != null)
			{
				if (_progressChangedCallback == null)
					_progressChangedCallback = new CallbackList<TaskProgressChangedCallback<TResultData>>();
				_progressChangedCallback.Add(value);
			}//if
		}//AddOnProgressChangedCallback

		/// <summary>
		/// Удаляет обработчик обновления прогресса.
		/// </summary>
		public void RemoveOnProgressChangedCallback(TaskProgressChangedCallback<TResultData> value)
		{
			if (value != null && _progressChangedCallback != null)
				_progressChangedCallback.Remove(value);
		}//RemoveOnProgressChangedCallback
		#endregion

		#region - Protected and private methods -
		/// <summary>
		/// Устанавливает прогресс.
		/// </summary>
		/// <param name="value">Значение прогресса.</param>
		protected void SetProgress(float value)
		{
			SetProgress(value, false);
		}//SetProgress

		/// <summary>
		/// Starting always sends 0, even if the progress is already 0, so listeners are reset on
		/// every run.
		/// </summary>
		protected override void WillExecute()
		{
			base.WillExecute();

			SetProgress(0, true);
		}//WillExecute

		protected override void OnComplete()
		{
			base.OnComplete();

			// Completion forces 1 whatever the last reported value was, including after a failure.
			SetProgress(1, true);
		}//OnComplete

		/// <summary>
		/// Сбрасывает значения всех свойств объекта в значения по умолчанию.
		/// </summary>
		protected override void DoDispose()
		{
			base.DoDispose();

			_progress = 0;
			if (_progressChangedCallback != null) _progressChangedCallback.Dispose();
			_progressChangedCallback = null;
		}//DoDispose
		#endregion

		#region - Private methods -
		/// <summary>
		/// Устанавливает прогресс.
		/// </summary>
		/// <param name="value">Значение прогресса.</param>
		/// <param name="forceNotify">Принудительно вызвать обработоку.</param>
		private void SetProgress(float value, bool forceNotify)
		{
			// Progress must lie in [0, 1]; NaN or out-of-range values throw here instead of
			// reaching listeners.
			if (value < 0 || value > 1 || float.IsNaN(value))
				throw new System.ArgumentOutOfRangeException();

			// Changes of 0.0001 or less are ignored unless forced, so tiny float changes do not
			// spam listeners.
			if (System.Math.Abs(_progress - value) > 0.0001f | forceNotify)
			{
				_progress = value;

				if (_progressChangedCallback != null)
					_progressChangedCallback.Invoke(InvokeProgressChangedCallback);
			}//if

		}//SetProgress

		/// <summary>
		/// Вызывает handler.
		/// </summary>
		/// <param name="callback">Handler.</param>
		private void InvokeProgressChangedCallback(TaskProgressChangedCallback<TResultData> callback)
		{
			callback(this, _progress);
		}//InvokeProgressChangedCallback
		#endregion
	}//ProgressTask
}//Task
