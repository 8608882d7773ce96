/*
 * Booster purchase window, a store window parameterized with AlertOption. Setup binds one booster
 * product, and the buy button is optional.
 */
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Purchase
{
    /// <summary>
    /// Интерфейс окна покупки супервозможности.
    /// </summary>
    public interface IUIBoosterPurchaseWindow : IUIStoreWindow<AlertOption>
    {
        /// <summary>
        /// May be null.
        /// </summary>
        [CanBeNull]
        IUIButton buyButton { get; }

        void Setup([NotNull] IBoosterProduct boosterProduct);
    }
}
