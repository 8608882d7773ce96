/*
 * Creates general non-null task building blocks: a parallel group, a typed sequence, untyped and
 * typed holders, a queue, and a task that invokes a given action.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
	public interface ICommonTaskFactory : IFactory
	{
		[NotNull]
		ITaskParallels<object> CreateParallels();

		[NotNull]
		ITaskSequence<TResultData> CreateSequence<TResultData>()
			where TResultData : class;

		[NotNull]
		TaskHolder CreateHolder();

		[NotNull]
		TaskHolder<TData> CreateHolder<TData>()
			where TData : class;

		[NotNull]
		ITaskQueue CreateQueue();

		[NotNull]
		ITask<object> CreateCall([NotNull] Action action);
	}
}
