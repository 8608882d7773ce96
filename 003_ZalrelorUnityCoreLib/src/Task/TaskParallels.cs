using System.Collections.Generic;

namespace Zalrelor.UnityCoreLib.Task
{
	/// <summary>
	/// Класс для таск, которые выполняются параллельно.
	/// </summary>
	public class TaskParallels<TResultData> : CompositeTask<TResultData>, ITaskParallels<TResultData>
		where TResultData : class
	{
		#region - Vars -
		/// <summary>
		/// Изначальный порядок выполнения задач.
		/// </summary>
		private List<ITask<object>> _subTasksOrder;

		private bool _interrruptingByChildFailed;
		#endregion

		#region - Base methods -
		protected override void WillExecute()
		{
			base.WillExecute();
			_interrruptingByChildFailed = false;
			// On a repeated run, the starting order saved last time is restored and the completed
			// list is cleared.
			if (_subTasks != null && _completedSubTasks != null)
			{
				_subTasks.Clear();
				_subTasks.AddRange(_subTasksOrder);
				_subTasksOrder.Clear();
				_completedSubTasks.Clear();
			}//if
		}//WillExecute

		/// <summary>
		/// Запускает выполнение задач.
		/// </summary>
		protected override void DoSubTasksExecute()
		{
			var subTasks = _subTasks;

			var count = subTasks.Count;
			// The order is saved before children start, because each start removes that child from
			// _subTasks.
			if (count > 0) _subTasksOrder = subTasks.GetRange(0, count);
			for (var i = 0; i < count && isWorkingPhase; ++i)
				ExecuteSubTask(subTasks[0]);
		}//DoSubTasksExecute

		/// <summary>
		/// Здесь нужно написать логику для результатат завершения подзадачи.
		/// </summary>
		/// <param name="subTaskResult">Результат подзадачи.</param>
		protected override void DoSubTaskComplete(ITaskResult<ITask<object>, object> subTaskResult)
		{
			//если текущие задачи отменены
			//то не нужно ничего проверять - тут просто завершаем,
			//потому что успешных тасков после прерывания быть не может
			//(таск может завершиться успешно, если в нем есть OnCompleate)
			if (!isWorkingPhase || _interrruptingByChildFailed) return;

			//проверяем ошибку таска
			var error = subTaskResult != null ? subTaskResult.error : null;
			// Code 1 in the task error domain is treated as a cancellation, which always stops the
			// group even with continueOnError.
			var isCancelledError = error != null && error.domain == TaskErrorCode.domain &&
				error.code == TaskErrorCode.INTERRUPTED;

			var canContinue = _continueOnError && !isCancelledError;

			if (error != null && !canContinue)
			{
				//прерывающем случае заваливаем весь таск

				//отмечаем, что находимся в режиме прерывания
				_interrruptingByChildFailed = true;
				InvokeInterrupt(_executingSubTasks);

				CompleteByChild(subTaskResult, (TResultData)null);
			}
			else
			{
				//при неудачном завершении таска, когда
				//_continueOnError == true, успешно завершается
				//или когда работим в обычном режиме ищем завершение
				//по кол-ву запущенных тасков, либо если типа ошибки cancelled

				//если завершен последний таск, завершаем таск

				if (_executingSubTasks.Count == 0 && _subTasks.Count == 0) Succeed();
			}//if
		}//DoSubTaskComplete

		public override string ToString()
		{
			return "TaskParallels{" +
				"isExecuting=" + isExecuting +
				", isInterrupted=" + isInterrupted +
				", continueOnError=" + continueOnError +
				", result=" + (result != null ? result.ToString() : "null") +
				", size=" + size +
				"}";
		}

		/// <summary>
		/// Сбрасывает значения всех свойств объекта в значения по умолчанию.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_subTasksOrder = null;
			_interrruptingByChildFailed = false;
		}//DoManagedDispose
		#endregion
	}//TaskParallels

	public class TaskParallels : TaskParallels<object>
	{
	}
}//Task
