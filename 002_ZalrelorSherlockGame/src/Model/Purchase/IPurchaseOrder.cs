using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Заказ покупки.
    /// </summary>
    /// <typeparam name="TProduct"></typeparam>
    public interface IPurchaseOrder<out TProduct> 
        where TProduct : class, IProduct
    {
        /// <summary>
        /// Продукт.
        /// </summary>
        [NotNull]
        TProduct product { get; }
    }
}
