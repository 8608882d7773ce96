/*
 * Store window contract with an optional, possibly null product list; the generic form adds typed
 * close data through IUIWindow<TCloseData>.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    /// <summary>
    /// Окно выбора покупок
    /// </summary>
    public interface IUIStoreWindow : IUIWindow
    {
        [CanBeNull]
        IReadOnlyList<IProduct> products { get; }
    }

    public interface IUIStoreWindow<TCloseData> : IUIStoreWindow, IUIWindow<TCloseData>
    {
    }
}
