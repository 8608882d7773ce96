using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Goal.ElementGoal;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
    /// <summary>
    /// Turns stored goals into goal models and back.
    /// </summary>
    public static class GoalDataExtension
    {
        /// <summary>
        /// A null list gives no goals; the models check the values and throw on bad data.
        /// </summary>
        [NotNull]
        public static IGoal[] CreateGoals([CanBeNull] this GoalData[] goals, [NotNull] IGameFactory gameFactory)
        {
            if (gameFactory == null)
                throw new ArgumentNullException(nameof(gameFactory));

            if (goals == null)
                return new IGoal[0];

            var result = new IGoal[goals.Length];
            for (var i = 0; i < goals.Length; i++)
            {
                var data = goals[i] ?? throw new ArgumentException($"goals[{i}] is null", nameof(goals));
                result[i] = data.color != ElementColor.None
                    ? gameFactory.CreateColorElementGoal(data.color, data.count, data.elementType, data.goalType)
                    : gameFactory.CreateElementGoal(data.goalType, data.elementType, data.count);
            }

            return result;
        }

        /// <summary>
        /// The count stored is what remains of the goal, so a saved level continues where it was.
        /// </summary>
        [NotNull]
        public static GoalData GetGoalData([NotNull] this IGoal goal)
        {
            if (goal == null)
                throw new ArgumentNullException(nameof(goal));

            return new GoalData
            {
                goalType = goal.goalType,
                elementType = (goal as IElementGoal)?.elementType ?? default,
                color = (goal as IColorElementGoal)?.color ?? ElementColor.None,
                count = goal.countRemaining
            };
        }
    }
}
