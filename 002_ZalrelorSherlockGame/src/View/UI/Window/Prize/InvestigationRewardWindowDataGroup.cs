/*
 * Declares a data group typed to booster inventory items, plus a serializable field that lets
 * Unity assign it and hands it out through its interface.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
  public class InvestigationRewardWindowDataGroup : 
    DataGroup<IInventoryItem<BoosterType, IBoosterProduct>>, IInvestigationRewardWindowDataGroup
  {
  }

  [System.Serializable]
  public class InvestigationRewardWindowDataGroupField :
    SerializableField<InvestigationRewardWindowDataGroup, IInvestigationRewardWindowDataGroup>
  {
  }
}
