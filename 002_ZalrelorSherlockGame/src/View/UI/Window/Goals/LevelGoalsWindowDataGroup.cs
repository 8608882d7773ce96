/*
 * Declares a data group of goals for the level goals window, plus a serializable field wrapper
 * that exposes it through its interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Goals
{
	public class LevelGoalsWindowDataGroup : DataGroup<IGoal>, ILevelGoalsWindowDataGroup
	{
	}

	[Serializable]
	public class LevelGoalsWindowGroupField : SerializableField<LevelGoalsWindowDataGroup, ILevelGoalsWindowDataGroup>
	{
	}
}
