/*
 * Stores remote product lists by purchase item type, with the item info type chosen by the caller
 * of each generic method.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Product
{
    public interface IProductStorage : IModel
    {
        void AddProducts<TProductItemInfo>(PurchaseItemType type,
            [NotNull] IRemoteModelList<TProductItemInfo> list) where TProductItemInfo : class;

        /// <summary>
        /// May return null, so callers must check; TProductItemInfo must be a reference type.
        /// </summary>
        [CanBeNull]
        IRemoteModelList<TProductItemInfo> GetProducts<TProductItemInfo>(PurchaseItemType type)
            where TProductItemInfo : class;
    }
}
