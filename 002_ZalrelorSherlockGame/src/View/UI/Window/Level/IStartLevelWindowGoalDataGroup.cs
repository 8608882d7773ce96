using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Цели уровня в окне начала уровня.
    /// </summary>
    public interface IStartLevelWindowGoalDataGroup : IDataGroup<IGoal>
    {
    }
}
