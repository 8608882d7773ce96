/*
 * Bank window contract, parameterized with object. A renderer factory and a purchase context are
 * assigned, and Setup receives the list of coin pack products to show.
 */
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Button;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    /// <summary>
    /// Интерфейс окна со списком пакетов монет.
    /// </summary>
    public interface IUIBankWindow : IUIStoreWindow<object>
    {
        /// <summary>
        /// Readable and writable, unlike the set-only context below.
        /// </summary>
        IDataRendererFactory<ICoinPackProduct> dataRendererFactory { get; set; }

        /// <summary>
        /// Set-only, so the context cannot be read back through this interface.
        /// </summary>
        IPurchaseDataContext context { set; }

        void Setup(IModelList<ICoinPackProduct> dataProvider);
    }
}
