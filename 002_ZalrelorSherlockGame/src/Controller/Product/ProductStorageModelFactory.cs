
/*
 * Model factory for the product storage module. Each call creates a new, empty ProductStorage, or
 * a new RemoteModelList for the requested item type, and the factory itself keeps no state.
 */
namespace Zalrelor.Sherlock.Game.Controller.Product
{
    /// <summary>
    /// Factory of models for repository module.
    /// </summary>
    public class ProductStorageModelFactory : Factory, IProductStorageModelFactory
    {
        /// <inheritdoc/>
        public Zalrelor.Sherlock.Game.Model.Product.IProductStorage CreateStorage()
        {
            return new Zalrelor.Sherlock.Game.Model.Product.ProductStorage();
        }

        /// <inheritdoc/>
        public Zalrelor.Sherlock.Game.Model.Remote.IRemoteModelList<TProductItemInfo> CreateProductList<TProductItemInfo>()
            where TProductItemInfo : class
        {
            // A new list on every call, so two callers never receive the same remote list from
            // this factory.
            return new Zalrelor.Sherlock.Game.Model.Remote.RemoteModelList<TProductItemInfo>();
        }

        /// <inheritdoc/>
        protected override void DoManagedDispose()
        {
        }
    }
}
