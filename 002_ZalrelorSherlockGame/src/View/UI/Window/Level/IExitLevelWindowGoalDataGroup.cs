using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Цели уровня в окне выхода с уровня.
    /// </summary>
    public interface IExitLevelWindowGoalDataGroup : IDataGroup<IGoal>
    {
    }
}
