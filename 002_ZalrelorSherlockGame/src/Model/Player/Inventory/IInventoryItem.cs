using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Player.Inventory
{
    /// <summary>
    /// Элемент хранилища.
    /// </summary>
    public interface IInventoryItem : IModel<IPlayerInventory>, IBindableModel
    {
        /// <summary>
        /// Kind of item held; Booster is the only kind besides None.
        /// </summary>
        InventoryItemType itemType { get; }

        /// <summary>
        /// Количество элемента.
        /// </summary>
        int count { get; }

        /// <summary>
        /// Replaces the stored quantity with the given value.
        /// </summary>
        void SetCount(int value);
    }

    /// <summary>
    /// Inventory item carrying a typed payload in item.
    /// </summary>
    public interface IInventoryItem<TItem> : IInventoryItem
    {
        TItem item { get; }
    }

    /// <summary>
    /// Inventory item that also carries the product used to buy more of it.
    /// </summary>
    public interface IInventoryItem<TItem, TProduct> : IInventoryItem<TItem>, IProductModel<TProduct>
        where TProduct : IProduct
    {
    }
}
