/*
 * Declares a data group of prizes and a serializable field that exposes it through
 * IPrizeDataGroup.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
  public class PrizeDataGroup : DataGroup<IPrize>, IPrizeDataGroup
  {
  }

  [System.Serializable]
  public class PrizeDataGroupField : SerializableField<PrizeDataGroup, IPrizeDataGroup>
  {
  }
}
