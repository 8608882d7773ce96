using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
    /// <summary>
    /// Бустеры в окне награды за расследование.
    /// </summary>
    public interface IInvestigationRewardWindowDataGroup : IDataGroup<IInventoryItem<BoosterType, IBoosterProduct>>
    {
    }
}
