using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel
{
    /// <summary>
    /// Бустеры на игровой панели.
    /// </summary>
    public interface IGamePanelBoosterDataGroup : IDataGroup<IInventoryItem<BoosterType, IBoosterProduct>, IBoosterContext>
    {
    }
}
