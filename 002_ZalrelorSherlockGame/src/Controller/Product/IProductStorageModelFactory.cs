/*
 * Declares a factory creating the product storage and remote model lists whose element type is any
 * reference type.
 */
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Remote;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    public interface IProductStorageModelFactory : IFactory
    {
        [NotNull]
        IProductStorage CreateStorage();

        [NotNull]
        IRemoteModelList<TProductItemInfo> CreateProductList<TProductItemInfo>()
            where TProductItemInfo : class;
    }
}
