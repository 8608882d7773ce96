using System.Collections.Generic;

namespace Zalrelor.UnityCoreLib.Task
{
	/// <summary>
	/// Последовательность задач.
	/// </summary>
	public class TaskSequence<TResultData> : CompositeTask<TResultData>, ITaskSequence<TResultData>
		where TResultData : class
	{
		#region - Properties -
		/// <summary>
		/// Возвращает ближайшую задачу, которая еще не была запущена
		/// или текущая запущенная.
		/// </summary>
		public ITask<object> front
		{
			get
			{
				var value = current;
				//если запущенной задачи нет,
				//возвращаем первый еще не запущенный таск
				//если он есть
				if (value == null)
				{
					// With nothing running, the next pending child is the front; null when none
					// remain.
					if (_subTasks == null || _subTasks.Count == 0) return null;
					value = _subTasks[0];
				}//if
				return value;
			}
		}//front

		/// <summary>
		/// Возвращает текущий запущенный таск.
		/// </summary>
		public ITask<object> current
		{
			get
			{
				if (_executingSubTasks == null || _executingSubTasks.Count == 0) return null;
				return _executingSubTasks[0];
			}
		}//current
		#endregion

		#region - Base methods -
		/// <summary>
		/// Сбрасывает значения всех свойств объекта в значения по умолчанию.
		/// </summary>
		protected override void DoManagedDispose()
		{
		}//DoManagedDispose

		//подзадачи выполняются последовательно
		protected override void DoSubTasksExecute()
		{
			ExecuteNextSubTask();
		}//DoSubTasksExecute

		protected override void WillExecute()
		{
			base.WillExecute();
			if (_subTasks != null && _completedSubTasks != null)
			{
				// On a repeated run the completed children are put back in front, restoring the
				// original order.
				_subTasks.InsertRange(0, _completedSubTasks);
				_completedSubTasks.Clear();
			}//if
		}//WillExecute

		//здесь нужно описать
		//логику для результатат завершения подзадачи
		protected override void DoSubTaskComplete(ITaskResult<ITask<object>, object> subTaskResult)
		{
			//проверяем ошибку таска
			var error = subTaskResult != null ? subTaskResult.error : null;
			var isCancelledError = error != null && error.domain == TaskErrorCode.domain &&
				error.code == TaskErrorCode.INTERRUPTED;

			//если есть следующий таск и ошибки нет
			//или её можно игнорировать (кроме прерывания),
			//запускаем его.
			var canContinueTask = _continueOnError && !isCancelledError; 
			// The next child starts when there is no error, or when the error is not a
			// cancellation and continueOnError is set.
			if (_subTasks.Count > 0 && (error == null || canContinueTask))
			{
				ExecuteNextSubTask();
			}
			else
			{
				// Once the sequence has left its working phase, its result is already decided and
				// no second completion is made.
				if (!isWorkingPhase) return;

				if (!canContinueTask) CompleteByChild(subTaskResult, (TResultData)null);
				else Succeed();
			}//if
		}//DoSubTaskComplete

		/// <summary>
		/// Запускает следующий таск.
		/// </summary>
		private void ExecuteNextSubTask()
		{
			// Always the head of the pending list, because ExecuteSubTask removes the child it
			// starts.
			ExecuteSubTask(_subTasks[0]);
		}//ExecuteNextSubTask
		#endregion


		public override string ToString()
		{
			return "TaskSequence{" +
				"isExecuting=" + isExecuting +
				", isInterrupted=" + isInterrupted +
				", continueOnError=" + continueOnError +
				", result=" + (result != null ? result.ToString() : "null") +
				", size=" + size +
				"}";
		}
	}//TaskSequence<TResultData>

	public class TaskSequence : TaskSequence<object>
	{
	}	
}//Task
