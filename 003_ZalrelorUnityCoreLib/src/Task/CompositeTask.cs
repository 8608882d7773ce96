using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.UnityCoreLib.Task
{
	/// <summary>
	/// Базовый класс для таск, внутри которых исполняются другие таски.
	/// </summary>
	public abstract class CompositeTask<TResultData> : ProgressTask<TResultData>, ICompositeTask<TResultData>
		where TResultData : class
	{
		#region - Vars -
		/// <summary>
		/// Продолжить выполнение задачи при ошибке подзадачи.
		/// </summary>
		protected bool _continueOnError;

		/// <summary>
		/// Список заданий, определённых в группе.
		/// </summary>
		protected List<ITask<object>> _subTasks;

		/// <summary>
		/// Список текущих заданий.
		/// </summary>
		protected List<ITask<object>> _executingSubTasks;

		/// <summary>
		/// Список заданий, которые уже выполнились.
		/// </summary>
		protected List<ITask<object>> _completedSubTasks;

		/// <summary>
		/// Хандлер события, которое выполняется, когда выполняется очередной таск.
		/// </summary>
		private CallbackList<TaskDidExecuteCallback<ITask<object>, object>> _childTaskCompletedCallback;

		/// <summary>
		/// Словарь весов.
		/// </summary>
		private IDictionary<ITask<object>, float> _weights;
		#endregion

		#region - Properies -
		/// <summary>
		/// Колиство текущих и будущих подзадач.
		/// </summary>
		public uint size
		{
			get
			{
				// Counted as int so the sum of the three lists can be checked for overflow before
				// the cast below.
				var size = 0;

				if (_subTasks != null) size += _subTasks.Count;
				if (_executingSubTasks != null) size += _executingSubTasks.Count;
				if (_completedSubTasks != null) size += _completedSubTasks.Count;

				// A negative size can only come from int overflow; it is reported as 0 instead of
				// wrapping to a huge uint.
				if (size < 0) return 0;
				return (uint)size;
			}
		}//size

		/// <summary>
		/// Продолжить ли выполнение задачи при ошибке в подзадачи.
		/// </summary>
		public bool continueOnError
		{
			get { return _continueOnError; }
			set { _continueOnError = value; }
		}
		#endregion


		#region - Public methods -
		/// <summary>
		/// Добавляет задачу выполнение.
		/// </summary>
		/// <param name="value">Задача.</param>
		/// <param name="weight">Вес задачи.</param>
		public void Add(ITask<object> value, float weight = 1f)
		{
			if (value == null) throw new ArgumentNullException("value");
			// Adding is allowed only while both the child and this group are idle, because the
			// lists and weights are read while running.
			if (value.isExecuting) throw new System.InvalidOperationException("Attempt to add an executing task!");
			if (isExecuting) throw new System.InvalidOperationException("Attempt to add a task during execution!");
			// The weights dictionary keys every task ever added, so a task can appear only once
			// across all three lists.
			if (_weights != null && _weights.ContainsKey(value)) throw new ArgumentException("Task already added!", "value");
			// A weight of zero is accepted; such a task then adds nothing to the progress sum or
			// the weight sum.
			if (weight < 0) throw new ArgumentOutOfRangeException("weight", "weight less than zero!");

			if (_subTasks == null) _subTasks = new List<ITask<object>>();
			if (_weights == null) _weights = new Dictionary<ITask<object>, float>();

			_subTasks.Add(value);
			_weights.Add(value, weight);
		}//Add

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
			}
		}//AddChildCompleteHandler

		/// <summary>
		/// Удаляет обработчик, который вызывается при завершении отдельной задачи.
		/// </summary>
		/// <param name="handler">Обработчик.</param>
		public void RemoveChildCompleteHandler(TaskDidExecuteCallback<ITask<object>, object> handler)
		{
			if (handler != null && _childTaskCompletedCallback != null)
			{
				_childTaskCompletedCallback.Remove(handler);
			}
		}//RemoveChildCompleteHandler
		#endregion

		#region - Base members -
		/// <summary>
		/// Запускает задачу на выполние.
		/// </summary>
		protected override void DoExecute()
		{
			// With no children the group succeeds at once, so the subclass hook never sees an
			// empty list.
			if (_subTasks == null || _subTasks.Count == 0) Succeed();
			else DoSubTasksExecute();
		}//DoExecute

		protected abstract void DoSubTasksExecute();

		/// <summary>
		/// Выполняет подзадачу.
		/// </summary>
		/// <param name="value">Задача.</param>
		protected void ExecuteSubTask<TSubTaskResultData>(ITask<TSubTaskResultData> value)
			where TSubTaskResultData : class
		{
			if (value == null) throw new ArgumentNullException("value");
			if (value.isExecuting) throw new System.InvalidOperationException("Attempt to execute task during it's running!");

			if (_executingSubTasks == null) _executingSubTasks = new List<ITask<object>>();
			// The task moves from pending to executing before it starts, so a synchronous
			// completion finds it in the executing list.
			_subTasks.Remove(value);
			_executingSubTasks.Add(value);

			value.SetParent(this);

			var disposable = value as IAutoDisposableTask<object>;
			// The group disposes its children itself in DoDispose, so they must not dispose
			// themselves when they finish.
			if (disposable != null) disposable.manualDispose = true;

			var progressValue = value as IProgressTask<object>;
			if (progressValue != null)
			{
				progressValue.AddOnProgressChangedCallback(OnSubTaskProgressChanged);
			}//if

			// Execute may call OnSubTaskComplete before returning, so nothing may come after this
			// call.
			value.Execute(OnSubTaskComplete);
		}//ExecuteSubTask

		/// <summary>
		/// Здесь нужно написать логику для результатат завершения подзадачи.
		/// </summary>
		/// <param name="subTaskResult">Результат подзадачи.</param>
		protected abstract void DoSubTaskComplete(ITaskResult<ITask<object>, object> subTaskResult);

		/// <summary>
		/// Сбрасывает значения всех свойств объекта в значения по умолчанию.
		/// </summary>
		protected override void DoDispose()
		{
			// Children are disposed before the lists are dropped, so no child keeps a progress
			// callback into this group.
			InvokeDispose(_subTasks);
			InvokeDispose(_executingSubTasks);
			InvokeDispose(_completedSubTasks);

			_subTasks = null;
			_continueOnError = false;
			_executingSubTasks = null;
			_completedSubTasks = null;
			if (_childTaskCompletedCallback != null) _childTaskCompletedCallback.Clear();
			_childTaskCompletedCallback = null;
			if (_weights != null) _weights.Clear();
			_weights = null;


			base.DoDispose();
		}//DoDispose

		/// <summary>
		/// Прерывает выполнение задачи.
		/// </summary>
		protected override void DoInterrupt()
		{
			InvokeInterrupt(_executingSubTasks);
		}//DoInterrupt

		/// <summary>
		/// Interrupting a child may complete it at once and remove it from the list, so the index
		/// and count are moved back by the number removed.
		/// </summary>
		protected void InvokeInterrupt<TItem>(IList<TItem> list)
			where TItem : ITask<object>
		{
			if (list == null) return;

			int count = list.Count;
			for (int i = 0; i < count; ++i)
			{
				list[i].Interrupt();
				if (list.Count < count)
				{
					// уменьшаем индекс при удалении
					// из-за того, что были выполнены
					// методы OnComplete
					var addValue = list.Count - count;
					i += addValue;
					count += addValue;
				}//if
			}//for
		}//InvokeInterrupt

		/// <summary>
		/// Выполняет Dispose для всех объектов списка и очищает его.
		/// </summary>
		/// <typeparam name="TItem">Тип элементов.</typeparam>
		/// <param name="list">Список.</param>
		private void InvokeDispose<TItem>(IList<TItem> list)
			where TItem : IDisposable
		{
			if (list == null) return;

			var count = list.Count;
			for (int i = 0; i < count; ++i)
			{
				var item = list[i];

				var progressItem = item as IProgressTask<object>;
				if (progressItem != null)
				{
					progressItem.RemoveOnProgressChangedCallback(OnSubTaskProgressChanged);
				}//if

				item.Dispose();
			}//for
		}//InvokeDispose

		/// <summary>
		/// Обработка обновления прогресса подзадачи.
		/// </summary>
		/// <param name="subTask">Подзадача.</param>
		/// <param name="subTaskProgress">Прогресс подзадачи.</param>
		private void OnSubTaskProgressChanged(IProgressTask<object> subTask, float subTaskProgress)
		{
			UpdateProgress();
		}//OnSubTaskProgressChanged

		/// <summary>
		/// Вызывается при завершении подзадачи.
		/// </summary>
		/// <param name="subTaskResult">Результат подзадачи.</param>
		private void OnSubTaskComplete(ITaskResult<ITask<object>, object> subTaskResult)
		{
			var completedTask = subTaskResult.task;
			// Moving the child into the completed list before UpdateProgress makes it count at
			// full weight.
			_executingSubTasks.Remove(completedTask);

			var progressValue = completedTask as IProgressTask<object>;
			if (progressValue != null)
			{
				progressValue.RemoveOnProgressChangedCallback(OnSubTaskProgressChanged);
			}//if

			if (_completedSubTasks == null) _completedSubTasks = new List<ITask<object>>();
			_completedSubTasks.Add(completedTask);

			UpdateProgress();

			// вызываем обработчик завершения отдельного таска
			if (_childTaskCompletedCallback != null)
				_childTaskCompletedCallback.Invoke(h =>
				{
					if (h != null) h(subTaskResult);
				}//h
				);

			// Child listeners run before the subclass decides whether the group goes on, fails or
			// succeeds.
			DoSubTaskComplete(subTaskResult);
		}//OnSubTaskComplete

		/// <summary>
		/// Обновить прогресс.
		/// </summary>
		private void UpdateProgress()
		{
			// Progress is the weighted mean over all children: pending count as 0, running as
			// their own progress, completed as 1. Example: weights 1, 1 and 2, one completed and
			// the weight-2 task at 0.5, gives (1 + 0 + 1) / 4 = 0.5.
			float weightSum = 0;
			float progressSum = 0;

			var subTasks = _subTasks;
			var executedSubTasks = _executingSubTasks;
			var completedSubTasks = _completedSubTasks;

			if (_weights != null)
			{
				if (subTasks != null)
				{
					for (int i = 0, count = subTasks.Count; i < count; i++)
					{
						var task = subTasks[i];
						if (_weights.ContainsKey(task))
							weightSum += _weights[task];
					}//for
				}//if

				if (executedSubTasks != null)
				{
					for (int i = 0, count = executedSubTasks.Count; i < count; i++)
					{
						var subTask = executedSubTasks[i];
						if (_weights.ContainsKey(subTask))
						{
							var weight = _weights[subTask];
							weightSum += weight;

							var progressValue = subTask as IProgressTask<object>;
							// A running child that does not report progress counts as 0 until it
							// completes.
							if (progressValue != null) progressSum += progressValue.progress * weight;
						}//if
					}//for
				}//if

				if (completedSubTasks != null)
				{
					for (int i = 0, count = completedSubTasks.Count; i < count; i++)
					{
						var subTask = completedSubTasks[i];
						if (_weights.ContainsKey(subTask))
						{
							var weight = _weights[completedSubTasks[i]];
							weightSum += weight;
							progressSum += weight;
						}//if
					}//for
				}//if
			}//if

			// With a total weight of 0 the progress is 0, which avoids a division by zero.
			SetProgress(weightSum > 0 ? progressSum / weightSum : 0);
		}//UpdateProgress
		#endregion
	}//CompositeTask
}//Task
