using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    /// <summary>
    /// Purchase actions triggered from the UI via data binding.
    /// </summary>
    public interface IPurchaseDataContext : IDataContext
    {
        // Покупка по нажатию в интерфейсе.
        // После неё происходит проверка лимита с проверкой наличия достаточного количества монет и, при неуспехе,
        // предложением купить монеты в магазине.
        // См. RegisterCheckout.
        void Purchase<TProduct>([NotNull] TProduct product) where TProduct : class, IProduct;
    }
}
