using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Bank;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    /// <summary>
    /// Отображение одного набора монет.
    /// </summary>
    public interface ICoinPackRenderer : IDataRenderer<ICoinPackProduct, IPurchaseDataContext>
    {
    }
}
