/*
 * Maps a booster count to one of three visual states of the booster purchase window, and wraps the
 * behaviour in a serializable field.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Purchase
{
  public class BoosterPurchaseWindowStateBehaviour : StateBehaviour<BoosterPurchaseWindowState>,
    IBoosterPurchaseWindowStateBehaviour
  {
    /// <summary>
    /// Counts of 2 and 3 pick their own states. Every other value, including 0, 1, negatives and 4
    /// or more, falls back to OneBooster, e.g. 5 gives OneBooster.
    /// </summary>
    public void SetState(int countBoosters)
    {
      switch (countBoosters)
      {
        case 2:
          base.SetState(BoosterPurchaseWindowState.TwoBoosters);
          break;

        case 3:
          base.SetState(BoosterPurchaseWindowState.ThreeBoosters);
          break;

        default:
          base.SetState(BoosterPurchaseWindowState.OneBooster);
          break;
      }
    }
  }

  [System.Serializable]
  public class BoosterPurchaseWindowStateBehaviourField : 
    SerializableField<BoosterPurchaseWindowStateBehaviour, IBoosterPurchaseWindowStateBehaviour>
  {
  }
}
