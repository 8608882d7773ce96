/*
 * Specialises the generic DataGroup for IGoal items under IExitLevelWindowGoalDataGroup, with a
 * serializable field that lets Unity inspectors reference it through that interface.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    public class ExitLevelWindowGoalDataGroup : DataGroup<IGoal>, IExitLevelWindowGoalDataGroup
    {
    }

    [System.Serializable]
    public class ExitLevelWindowGoalDataGroupField : SerializableField<ExitLevelWindowGoalDataGroup, IExitLevelWindowGoalDataGroup>
    {
    }
}
