/*
 * Queues fall animations for element views by board column and can be disposed. Both the view and
 * the path must be non-null. onComplete may be null, and the two flags are passed through for each
 * animation.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Fall
{
	public interface IFallAnimationStack : IDisposable
	{
		void AddFallAnimation(int column,
			[NotNull] IGameObject elementView,
			[NotNull] FallingPathNode[] animationPath,
			bool isAdded,
			bool withDelay,
			[CanBeNull] TaskDidExecuteCallback<ITask<object>, object> onComplete);
	}
}
