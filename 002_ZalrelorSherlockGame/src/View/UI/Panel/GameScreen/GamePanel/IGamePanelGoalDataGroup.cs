using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel
{
    /// <summary>
    /// Цели уровня на игровой панели.
    /// </summary>
    public interface IGamePanelGoalDataGroup : IDataGroup<IGoal, IGoalRendererContext>
    {
    }
}
