/*
 * Creates the order model for one product; such orders are what
 * IPurchaseTaskFactory.CreatePurchase takes.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public interface IPurchaseModelFactory : IFactory
    {
        [NotNull]
        IPurchaseOrder<TProduct> CreateOrder<TProduct>([NotNull] TProduct product) where TProduct : class, IProduct;
    }
}
