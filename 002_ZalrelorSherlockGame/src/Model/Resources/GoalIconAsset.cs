/*
 * Names a goal icon PNG from the goal's type, plus its color for color goals and its element type
 * for element goals. For example, "Goal" + goalType + color + elementType + "Icon".
 */
using System;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Goal.ElementGoal;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class GoalIconAsset : Asset, IGoalIconAsset
	{
		private static string GetIconName([NotNull] IGoal goal)
		{
			if (goal == null)
			{
				throw new ArgumentNullException(nameof(goal));
			}

			var suffix = "Goal" + goal.goalType;

			// The two type checks are independent; a goal implementing both interfaces gets the
			// color first, then the element type.
			if (goal is IColorElementGoal colorGoal)
			{
				suffix += colorGoal.color;
			}

			if (goal is IElementGoal elementGoal)
			{
				suffix += elementGoal.elementType;
			}

			return suffix + "Icon";
		}

		public GoalIconAsset(IGoal goal) : base(AssetType.GoalIcon, GetIconName(goal), AssetExtension.PNG)
		{
		}
	}
}
