/*
 * Data group binding coin pack products to a purchase data context; it has no members of its own.
 */
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    public class CoinPackDataGroup :
        DataGroup<ICoinPackProduct, IPurchaseDataContext>,
        ICoinPackDataGroup
    {
    }
}
