using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Goals
{
    /// <summary>
    /// Цели уровня в окне целей.
    /// </summary>
    public interface ILevelGoalsWindowDataGroup : IDataGroup<IGoal>
    {
    }
}
