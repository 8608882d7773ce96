using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    /// <summary>
    /// Наборы монет в окне банка.
    /// </summary>
    public interface ICoinPackDataGroup : IDataGroup<ICoinPackProduct, IPurchaseDataContext>
    {
    }
}
