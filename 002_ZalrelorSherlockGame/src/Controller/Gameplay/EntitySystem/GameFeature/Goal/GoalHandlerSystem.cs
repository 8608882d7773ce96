/*
 * Counts collected goal elements against the current goals while play is running. Entities that
 * gain Collected with a GoalElement, and are neither destroyed nor generated-destroyed, each take
 * one from their goal's remaining count and get a collect animation intent; when a goal completes
 * and every goal is then complete, a goals-completed intent entity is created in the state
 * context.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Extension;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Goal
{
	using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

	public class GoalHandlerSystem : ReactiveSystemBase<GameEntity>, IGoalHandlerSystem
	{
		public GoalHandlerSystem(
			[NotNull] GameContext context,
			[NotNull] StateContext stateContext)
			: base(context ?? throw new ArgumentNullException(nameof(context)))
		{
			if (stateContext == null)
				throw new ArgumentNullException(nameof(stateContext));

			_stateContext = stateContext;
			_gameContext = context;
		}

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
		{
			return context.CreateCollector(GameMatcher.AllOf(
				GameMatcher.GoalElement,
				GameMatcher.Collected).NoneOf(GameMatcher.Destroyed,
				GameMatcher.GeneratedDestroyed));
		}

		protected override bool Filter(GameEntity entity)
		{
			return entity.isCollected
				&& entity.hasGoalElement
				&& !entity.isDestroyed
				&& !entity.isGeneratedDestroyed;
		}

		protected override void Execute(List<GameEntity> entities)
		{
			var gameContext = _gameContext;
			var stateContext = _stateContext;

			// Without a goals component or with an empty list there is nothing to count.
			var goals = stateContext.hasGoals ? stateContext.goals.current : null;
			if (goals == null || goals.count <= 0)
				return;

			// Collections in other game states change no counts.
			if (stateContext.IsGameStateOneOf(
				GameState.Playing,
				GameState.BoosterActivating,
				GameState.OutOfMoves))
			{
				var changed = false;

				for (int i = 0, c = entities.Count; i < c; i++)
				{
					var entity = entities[i];
					if (entity.hasGoalElement)
					{
						var goalIndex = entity.goalElement.goalIndex;
						var goal = goals.ElementAt(goalIndex);
						if (goal != null)
						{
							// Completed goals are not counted past completion and play no collect
							// animation for further elements.
							if (!goal.isCompleted)
								entity.AddGoalElementCollectAnimationIntent(goalIndex);

							if (!goal.isCompleted)
							{
								--goal.countRemaining;
								// changed holds whether the latest decrement completed its goal,
								// which alone triggers the full scan below.
								changed = goal.isCompleted;
							}
						}
					}
				}

				if (changed)
				{
					// Проверка выполнения целей
					var totalCompleted = true;
					// The scan stops at the first incomplete goal; e.g. goals done, done, not done
					// give false after three checks.
					for (int i = 0, count = goals.count; i < count && totalCompleted; i++)
					{
						totalCompleted = goals[i].isCompleted;
					}

					if (totalCompleted)
					{
						stateContext.CreateEntity().isGoalsCompletedGameStateIntent = true;
						gameContext.ResetSelectedItem();
					}
				}
			}
		}

		private StateContext _stateContext;
		private GameContext _gameContext;
	}
}
