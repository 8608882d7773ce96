/*
 * State behaviour for the booster purchase window, set from a booster count.
 */
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Purchase
{
    public interface IBoosterPurchaseWindowStateBehaviour : IStateBehaviour<BoosterPurchaseWindowState>
    {
        void SetState(int countBoosters);
    }
}
