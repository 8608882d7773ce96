using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;

namespace Zalrelor.UnityCoreLib.Task
{
	/// <summary>
	/// Класс для работы с очередью тасков.
	/// </summary>
	public class TaskQueue : Disposable, ITaskQueue
	{
		#region - Vars -
		/// <summary>
		/// Обработчики, которые вызываются после выполнения всех заданий.
		/// </summary>
        private CallbackList<TaskQueueEventHandler> _allTasksCompletedCallback;

		/// <summary>
		/// Обработчики, которые вызываются после выполнения задания.
		/// </summary>
        private CallbackList<TaskDidExecuteCallback<ITask<object>, object>> _childTaskCompletedCallback;

		/// <summary>
		/// Очередь заданий.
		/// </summary>
		private Queue<ITask<object>> _queue;

		/// <summary>
		/// Работает ли очередь в данный момент.
		/// </summary>
		private bool _isBusy;

		/// <summary>
		/// Очередь заморожена?
		/// В этом случае звершение текущего таска
		/// не приводит к запуску новго.
		/// </summary>
		private bool _isPaused;

		/// <summary>
		/// Текущий таск.
		/// </summary>
		private ITask<object> _current;
        #endregion

        #region - Properies -
		/// <summary>
		/// Работает ли очередь в данный момент.
		/// </summary>
		public bool isBusy { get { return _isBusy;} }

		/// <summary>
		/// Заморожено ли выполнение очереди.
		/// В состоянии freeze очередь не обрабатывает
		/// следующее задание и продолжит обработку, когда
		/// вызвано Resume()
		/// </summary>
		public bool isPaused { get { return _isPaused; } }

		/// <summary>
		/// Возвращает текущее выполняющееся задание.
		/// </summary>
		public ITask<object> current { get { return _current; } }
		#endregion

	
		#region - Public methods -
		/// <param name="value">Value.</param>
		public void Add(ITask<object> value)
        {
            if (value == null) throw new ArgumentNullException("value");
            if (value.isExecuting) throw new  ArgumentException("Task already runned!");
            if (_current == value || (_queue != null && _queue.Contains(value)))
                throw new ArgumentException("Task already added to the queue!");

            if (_queue == null) _queue = new Queue<ITask<object>>();
            _queue.Enqueue(value);

            // Adding to an idle, unpaused queue starts it at once, possibly running the task
            // synchronously.
            Run();
        }//Add

		/// <summary>
		/// Добавляет обработчик, который вызывается после выполнения всех заданий.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
        public void AddOnCompleteQueueHandler(TaskQueueEventHandler handler)
        {
            if (handler != null)
            {
                if (_allTasksCompletedCallback == null)
                    _allTasksCompletedCallback = new CallbackList<TaskQueueEventHandler>();
                _allTasksCompletedCallback.Add(handler);
            }//if
        }//AddOnCompleteQueueHandler

		/// <summary>
		/// Удаляет обработчик, который вызывается после выполнения всех заданий.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
        public void RemoveOnCompleteQueueHandler(TaskQueueEventHandler handler)
        {
            if (handler != null && _allTasksCompletedCallback != null)
                _allTasksCompletedCallback.Remove(handler);
        }//RemoveOnCompleteQueueHandler

		/// <summary>
		/// Добавляет обработчик, который будет вызываться при завершении отдельной задачи.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
		public void AddChildCompleteHandler(TaskDidExecuteCallback<ITask<object>, object> handler)
        {
            if (handler != null)
            {
                if (_childTaskCompletedCallback == null)
                    _childTaskCompletedCallback = new CallbackList<TaskDidExecuteCallback<ITask<object>, object>>();
                _childTaskCompletedCallback.Add(handler);
            }//if
        }//AddChildCompleteHandler

		/// <summary>
		/// Удаляет обработчик, который вызывается при завершении отдельной задачи.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
        public void RemoveChildCompleteHandler(TaskDidExecuteCallback<ITask<object>, object> handler)
        {
            if (handler != null && _childTaskCompletedCallback != null)
                _childTaskCompletedCallback.Remove(handler);
        }//RemoveChildCompleteHandler

		/// <summary>
		/// Приостанавливает выполнение заданий.
		/// </summary>
        public void Pause()
        {
            _isPaused = true;
        }//Pause

		/// <summary>
		/// Возобновляет выполнение заданий.
		/// </summary>
        public void Resume()
        {
            //если очередь была заморожена
            //продолжаем с того места, когда был _current == null
            //(в случае если во время Paused были добавлены новые задания)
            if (_isPaused)
            {
                _isPaused = false;

                // If a task is still running, its own completion will continue the queue, so Run
                // is called only when none is.
                if (_current == null)
                {
                    // The flag is cleared because the queue may have stopped with _isBusy still
                    // true while paused.
                    _isBusy = false;
                    Run();
                }//if
            }//if
        }//Resume

		/// <summary>
		/// Немедленно прерывает выполнение текущего задания и очищает от всех остальных.
		/// </summary>
		public void Abort()
		{
			// Interrupt invokes OnTaskComplete; the queue is cleared first, so that call finds
			// nothing more to run.
			if (_queue != null) _queue.Clear();
			if (_current != null) _current.Interrupt();

			_current = null;
            _isBusy = false;
		}//Abort
        #endregion

        #region - Protected and private methods -
        /// <summary>
        /// Сбрасывает значения всех свойств объекта в значения по умолчанию.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _current = null;
            _isBusy = false;
            _isPaused = false;

            if (_queue != null) _queue.Clear();
            _queue = null;
            if (_allTasksCompletedCallback != null) _allTasksCompletedCallback.Clear();
            _allTasksCompletedCallback = null;
            if (_childTaskCompletedCallback != null) _childTaskCompletedCallback.Clear();
            _childTaskCompletedCallback = null;
        }//DoManagedDispose
		#endregion

		#region - Private methods -
		/// <summary>
		/// Запускает очередь на выполнение.
		/// </summary>
		private void Run()
        {
            // Run does nothing while busy or paused, so repeated Adds never start two tasks at
            // once.
            if (!_isBusy && !_isPaused)
            {
                if (_queue != null && _queue.Count > 0)
                {
                    _isBusy = true;
                    ExecuteNextTask();
                }//if
            }//if
        }//Run

		/// <summary>
		/// Выполняет задание из очереди.
		/// </summary>
        private void ExecuteNextTask()
        {
            _current = null;

            if (_queue != null)
            {
                var count = _queue.Count;
                // Interrupted tasks are skipped and dropped; only the number of entries present at
                // the start is scanned.
                while (count-- > 0)
                {
                    var subTask = _queue.Dequeue();

                    if (!subTask.isInterrupted)
                    {
                        _current = subTask;
                        break;
                    }//if
                }//while
            }//if

            if (_current != null)
            {
				if (_current.isExecuting)
					throw new Exception("Task " + _current + " already runned!");

                _current.Execute(OnTaskComplete);
            }
            else
            {
                // An empty queue ends the run and fires the all-done handlers.
                DoComplete();
            }//if
        }//ExecuteNextTask

		/// <summary>
		/// Вызывается при выполнении задания.
		/// </summary>
        private void OnTaskComplete(ITaskResult<ITask<object>, object> result)
        {
            // Cleared before listeners run so they see no current task and may add tasks that will
            // queue.
            _current = null;

			//вызываем обработчик завершения отдельного таска
			if (_childTaskCompletedCallback != null)
				_childTaskCompletedCallback.Invoke(h =>
				{
					if (h != null) h(result);
				}//h
				);
			                   
			//если очередь заморожена (но есть еще задания)
            //результат будет обработан после вызова Resume()
            if (!_isPaused) ExecuteNextTask();
        }//OnTaskComplete

		/// <summary>
		/// Вызываетя после выполнения всех заданий.
		/// </summary>
        private void DoComplete()
        {
            _isBusy = false;
            _current = null;

            if (_allTasksCompletedCallback != null)
                _allTasksCompletedCallback.Invoke(InvokeHandler);
        }//DoComplete

		/// <summary>
		/// Вызывает обработчик.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
        private void InvokeHandler(TaskQueueEventHandler handler)
        {
            if (handler != null) handler();
        }//InvokeHandler
		#endregion
	}//TaskQueue
}//Task
