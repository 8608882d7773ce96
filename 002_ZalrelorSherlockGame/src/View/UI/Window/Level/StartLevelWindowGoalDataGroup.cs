/*
 * Declares a goal data group for the start level window and a serializable field that exposes it
 * through IStartLevelWindowGoalDataGroup.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;
using IGoal = Zalrelor.Sherlock.Game.Model.Goal.IGoal;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
	public class StartLevelWindowGoalDataGroup : DataGroup<IGoal>, IStartLevelWindowGoalDataGroup
	{
	}

	[Serializable]
	public class StartLevelWindowGoalDataGroupField : SerializableField<StartLevelWindowGoalDataGroup, IStartLevelWindowGoalDataGroup>
	{
	}
}
