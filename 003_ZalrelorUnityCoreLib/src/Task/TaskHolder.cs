using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;

namespace Zalrelor.UnityCoreLib.Task
{
	/// <summary>
	/// Вспомогательный класс для выполнения задач.
	/// Для того, чтобы таски не создавались больше одного раза.
	/// С использованием TaskHolder&lt;TData&gt;, данные для каждого таска можно прикрепить к нему.
	/// </summary>
	public class TaskHolder : Disposable
	{
		/// <summary>
		/// Список тасков.
		/// </summary>
		private List<ITask<object>> _list = new List<ITask<object>>();

		/// <summary>
		/// Колиство уже запущенных тасков.
		/// </summary>
		public int numTasks { get { return _list.Count; } }

		/// <summary>
		/// Запускает задачу.
		/// </summary>
		/// <param name="value">Задача.</param>
		/// <param name="onComplete">Обработчик выполнения.</param>
		public void Execute<TResultData>(ITask<TResultData> value, TaskDidExecuteCallback<ITask<TResultData>, TResultData> onComplete = null)
			where TResultData : class
		{
			if (value == null) throw new ArgumentNullException("value");

			// A task already started elsewhere or already held here is refused, so each task is
			// held only once.
			if (value.isExecuting || _list.Contains(value))
				throw new ArgumentException("The task is already running!");

			_list.Add(value);

			// The caller's handler is added before the holder's own, so it runs before the task
			// leaves the list.
			if (onComplete != null) value.AddOnCompleteCallback(onComplete);
			((ITask<object>)value).AddOnCompleteCallback(OnTaskCompleted);
			// The completion callbacks are attached first, so a task that finishes synchronously
			// is still removed.
			value.Execute(null);
		}//Execute

		#region - On complete handler -
		/// <summary>
		/// Список обработчиков, вызываемых после того, как все задачи выполнены.
		/// </summary>
		private CallbackList<Action> _onComplete;

		/// <summary>
		/// Добавляет обработчик, который будет вызываться при завершении всех тасков.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
		public void AddOnCompleteHandler(Action handler)
		{
			if (handler != null)
			{
				if (_onComplete == null)
					_onComplete = new CallbackList<Action>();
				_onComplete.Add(handler);
			}//if
		}//AddOnCompleteHandler

		/// <summary>
		/// Удаляет обработчик, который вызывается при завершении всех тасков.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
		public void RemoveOnCompleteHandler(Action handler)
		{
			if (handler != null && _onComplete != null)
			{
				_onComplete.Remove(handler);
			}//if
		}//RemoveOnCompleteHandler
		#endregion


		/// <summary>
		/// Прерывает уже запущенные таски.
		/// </summary>
		public void Interrupt()
		{
			var count = _list.Count;
			for (var i = 0; i < count; ++i)
			{
				var value = _list[i];
				// The holder unsubscribes before interrupting, so an interrupted task does not
				// fire the all-done handlers.
				value.RemoveOnCompleteCallback(OnTaskCompleted);
				value.Interrupt();
			}//for

			_list.Clear();
		}//Interrupt

		/// <summary>
		/// Проверяет, запущен ли определённый таск.
		/// </summary>
		/// <returns><c>true</c>, если таск запущен.</returns>
		/// <typeparam name="TTask">Тип таска.</typeparam>
		public bool hasTask<TTask>()
		{
			var count = _list.Count;
			for (var i = 0; i < count; ++i)
				if (_list[i] is TTask) return true;

			return false;
		}//hasTask<TTask>

		/// <summary>
		/// Сбрасывает значения всех свойств объекта в значения по умолчанию.
		/// </summary>
		protected override void DoManagedDispose()
		{
			var count = _list.Count;
			for (var i = 0; i < count; ++i)
				_list[i].RemoveOnCompleteCallback(OnTaskCompleted);

			_list.Clear();
			if (_onComplete != null) _onComplete.Clear();
			_onComplete = null;

		}//DoManagedDispose

		/// <summary>
		/// Calls when task is complete.
		/// </summary>
		protected virtual void OnTaskCompleted(ITask<object> task)
		{

		}//OnTaskCompleted

		/// <summary>
		/// Call when task is completed.
		/// </summary>
		/// <param name="result">Result.</param>
		private void OnTaskCompleted(ITaskResult<ITask<object>, object> result)
		{
			var task = result != null ? result.task : null;

			if (task != null)
			{
				task.RemoveOnCompleteCallback(OnTaskCompleted);
				_list.Remove(task);

				// если таск последний
				// вызываем все обработчики
				// завершения всех тасков

				if (_list.Count == 0 && _onComplete != null)
					_onComplete.Invoke(InvokeHandler);

				// The virtual hook runs after the task has left the list, so subclasses see the
				// updated count.
				OnTaskCompleted(task);
			}//if
		}//OnTaskCompleted

		//вызывает обработчик
		private void InvokeHandler(Action handler)
		{
			handler();
		}//InvokeHandler
	}//TaskHolder

	/// <summary>
	/// Вспомогательный класс для выполнения задач с данными.
	/// Для того, чтобы таски не создавались больше одного раза.
	/// С помощью данного класса можно прикрепить к каждому таску свои данные.
	/// </summary>
	/// <typeparam name="TData">Тип данных.</typeparam>
	public class TaskHolder<TData> : TaskHolder
		where TData : class
	{
		private Dictionary<ITask<object>, TData> _datas = new Dictionary<ITask<object>, TData>();

		/// <summary>
		/// Запускает задачу с данными.
		/// </summary>
		/// <param name="value">Задача.</param>
		/// <param name="taskData">Данные.</param>
		/// <param name="onComplete">Обработчик вызывается после того, как отделньый таск будет выполнен.</param>
		public void Execute<TResultData>(ITask<TResultData> value, TData taskData = null, 
			TaskDidExecuteCallback<ITask<TResultData>, TResultData> onComplete = null)
			where TResultData : class
		{
			// Add throws on a duplicate key before the task starts, so a running task cannot have
			// its data replaced.
			// An entry left by an interrupted task that is no longer running is dropped first.
			if (value != null && !value.isExecuting) _datas.Remove(value);
			_datas.Add(value, taskData);
			try
			{
				base.Execute(value, onComplete);
			}
			catch
			{
				_datas.Remove(value);
				throw;
			}
		}//Execute

		/// <summary>
		/// Получает данные для таска.
		/// </summary>
		/// <returns>Данные.</returns>
		/// <param name="value">Таск.</param>
		public TData GetTaskData(ITask<object> value)
		{
			TData taskData;
			if (value == null) throw new ArgumentNullException("value");
			if (_datas != null && _datas.TryGetValue(value, out taskData)) return taskData;
			return null;
		}//GetTaskData

		/// <summary>
		/// Вызывается когда таск завершен.
		/// </summary>
		/// <param name="task">Задача.</param>
		protected override void OnTaskCompleted(ITask<object> task)
		{
			base.OnTaskCompleted(task);
			// The attached data is dropped when the task ends, so GetTaskData returns null after
			// completion.
			if (_datas != null) _datas.Remove(task);
		}//OnTaskCompleted

		/// <summary>
		/// Сбрасывает значения всех свойств объекта в значения по умолчанию.
		/// </summary>
		protected override void DoManagedDispose()
		{
			base.DoManagedDispose();

			if (_datas != null)
			{
				_datas.Clear();
				_datas = null;
			}//if
		}//DoManagedDispose
	}//TaskHolder<TData>
}//Task
