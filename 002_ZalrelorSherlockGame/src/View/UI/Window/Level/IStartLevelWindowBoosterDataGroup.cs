using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Бустеры в окне начала уровня.
    /// </summary>
    public interface IStartLevelWindowBoosterDataGroup : IDataGroup<IInventoryItem<BoosterType, IBoosterProduct>, IBoosterContext>
    {
    }
}
