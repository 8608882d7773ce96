/*
 * Tags field elements that count toward a goal with a GoalElement holding that goal's index.
 * Initialize builds one group per element goal from a static matcher per element type and keeps
 * _groups parallel to the goal list; entities entering a group are assigned to the first fitting
 * goal and lose the tag on leaving. When a goal reports completion through PropertyChanged, its
 * group is unsubscribed and every entity tagged with its index is untagged. TearDown removes all
 * subscriptions and empties _groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Goal.ElementGoal;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Extension;
using Entitas;
using JetBrains.Annotations;
using IComponent = Entitas.IComponent;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Goal
{
	public class GoalElementMarkSystem : SystemBase, IGoalElementMarkSystem
	{
		static GoalElementMarkSystem()
		{
			// Each matcher requires FieldElement and Position besides the element's own component,
			// so only placed field elements qualify; crystals also need a Color so that color
			// goals can compare it.
			_goalMatchers = new Dictionary<ElementType, IMatcher<GameEntity>>()
			{
				{ElementType.Crystal, GameMatcher.AllOf(
					GameMatcher.Crystal,
					GameMatcher.Color,
					GameMatcher.FieldElement,
					GameMatcher.Position)},
				{ElementType.Glass, GameMatcher.AllOf(
					GameMatcher.Glass,
					GameMatcher.FieldElement,
					GameMatcher.Position)},
				{ElementType.Statuette, GameMatcher.AllOf(
					GameMatcher.Statuette,
					GameMatcher.FieldElement,
					GameMatcher.Position)},
				{ElementType.Crate, GameMatcher.AllOf(
					GameMatcher.Crate,
					GameMatcher.FieldElement,
					GameMatcher.Position)},
				{ElementType.Button, GameMatcher.AllOf(
					GameMatcher.Button,
					GameMatcher.FieldElement,
					GameMatcher.Position)},
				{ElementType.Key, GameMatcher.AllOf(
					GameMatcher.Key,
					GameMatcher.FieldElement,
					GameMatcher.Position)},
				{ElementType.Rock, GameMatcher.AllOf(
					GameMatcher.Rock,
					GameMatcher.FieldElement,
					GameMatcher.Position)}
			};
		}

		public GoalElementMarkSystem(
			[NotNull] IModelList<IGoal> goals,
			[NotNull] GameContext gameContext)
		{
			_goals = goals ?? throw new ArgumentNullException(nameof(goals));
			_gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
		}

		public void Initialize()
		{
			var goals = _goals;
			var goalsCount = goals.count;
			var groups = _groups;

			var context = _gameContext;
			_goalElementGroup = context.GetGroup(GameMatcher.GoalElement);

			// Every goal gets an entry, null when it has no group, so _groups is indexed by
			// goal order.
			for (var i = 0; i < goalsCount; i++)
			{
				groups.Add(null);
				var elementGoal = goals[i] as IElementGoal;
				if (elementGoal != null)
				{
					IMatcher<GameEntity> matcher;
					// Element types without a matcher get no group, yet their goal still raises
					// completion events.
					if (_goalMatchers.TryGetValue(elementGoal.elementType, out matcher))
					{
						var group = context.GetGroup(matcher);
						groups[i] = group;

						group.OnEntityAdded += OnEntityAdded;
						group.OnEntityRemoved += OnEntityRemoved;
					}
					elementGoal.PropertyChanged += OnGoalPropertyChanged;
				}
				else
					LogWarn("Unexpected goal type: " + goals[i], nameof(Initialize));
			}
		}

		public void TearDown()
		{
			var groups = _groups;

			var groupCount = groups.Count;
			for (int i = 0; i < groupCount; i++)
			{
				var group = groups[i];
				if (group == null)
					continue;
				group.OnEntityAdded -= OnEntityAdded;
				group.OnEntityRemoved -= OnEntityRemoved;
			}

			groups.Clear();

			var goals = _goals;
			var goalsCount = goals.count;
			for (var i = 0; i < goalsCount; i++)
			{
				goals[i].PropertyChanged -= OnGoalPropertyChanged;
			}
		}

		private void OnGoalPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Runs for any property change; only a goal that is now complete is handled, and it
			// unsubscribes itself so this happens once per goal.
			if (sender is IGoal goal
				&& goal.isCompleted)
			{
				goal.PropertyChanged -= OnGoalPropertyChanged;

				var goals = _goals;
				var gc = goals.count;
				for (var i = 0; i < gc; i++)
				{
					if (goals[i] == goal)
					{
						var goalIndex = i;

						var group = _groups.ElementAt(goalIndex);
						if (group != null)
						{
							group.OnEntityAdded -= OnEntityAdded;
							group.OnEntityRemoved -= OnEntityRemoved;
						}

						// The tagged entities are copied into a borrowed buffer because
						// RemoveGoalElement takes them out of _goalElementGroup during the loop;
						// the buffer is handed back afterwards.
						var buffer = _goalElementGroup.GetEntities(BufferUtils<GameEntity>.Get());
						for (int j = buffer.Count, index = 0; index < j; index++)
						{
							var entity = buffer[index];
							// isEnabled is checked because Entitas throws when components are
							// removed from a destroyed entity.
							if (entity.isEnabled
								&& entity.goalElement.goalIndex == goalIndex)
							{
								entity.RemoveGoalElement();
							}
						}
						BufferUtils<GameEntity>.Clear(buffer);
						break;
					}
				}
			}
		}

		private void OnEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
		{
			var goals = _goals;
			var gc = goals.count;
			// Goals are tried in list order and the first whose type matches, and for color goals
			// whose color also matches, wins; e.g. with goals [Glass, red Crystal, blue Crystal] a
			// blue crystal skips 0 on type and 1 on color and gets index 2.
			for (var i = 0; i < gc; i++)
			{
				var goal = goals[i] as IElementGoal;
				if (goal != null
					&& entity.GetElementType() == goal.elementType)
				{
					if (goal is IColorElementGoal colorGoal)
					{
						if (!entity.hasColor || entity.color.value != colorGoal.color)
							continue;
					}

					entity.ReplaceGoalElement(i);
					break;
				}
			}
		}

		private void OnEntityRemoved(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
		{
			// Same enabled check as on goal completion; entities that were never tagged are left
			// alone.
			if (entity.isEnabled
				&& entity.hasGoalElement)
			{
				entity.RemoveGoalElement();
			}
		}

		private static Dictionary<ElementType, IMatcher<GameEntity>> _goalMatchers;

		[NotNull]
		private readonly IModelList<IGoal> _goals;
		[NotNull]
		private readonly GameContext _gameContext;
		private IGroup<GameEntity> _goalElementGroup;
		private List<IGroup<GameEntity>> _groups = new List<IGroup<GameEntity>>();
	}
}
