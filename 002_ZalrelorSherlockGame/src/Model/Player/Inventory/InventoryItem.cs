/*
 * Inventory entries that pair an item type with a stack count, plus generic layers that add the
 * concrete item and an optional purchasable product. The count setter is private and reached
 * through SetCount. It raises a change notification only when the value actually differs, so
 * repeated writes of the same number do not notify observers. Each layer's disposal runs the base
 * cleanup and then clears its own state.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Model.Player.Inventory
{
    /// <inheritdoc cref="IInventoryItem" />
    public class InventoryItem : Model<IPlayerInventory>, IInventoryItem
    {
        private int _count;

        private InventoryItemType _itemType;
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="itemType">Тип предмета.</param>
        /// <param name="count">Количество.</param>
        public InventoryItem(InventoryItemType itemType, int count = 0)
        {
            _itemType = itemType;
            _count = count;
        }

        /// <inheritdoc />
        public InventoryItemType itemType => _itemType;
        
        /// <inheritdoc />
        public int count
        {
            get => _count;
            private set
            {
                if (_count != value)
                {
                    _count = value;
                    RaisePropertyChanged(nameof(count));
                }
            }
        }

        public void SetCount(int value) => count = value;

        public override string ToString()
            => $"{nameof(InventoryItem)}{{itemType={itemType}, count={count}}}";
        
        protected override void DoManagedDispose()
        {
            _itemType = InventoryItemType.None;
            _count = 0;
        }
    }

    /// <summary>
    /// Adds the concrete item; the constructor rejects a null item, with IsNull deciding what
    /// counts as null.
    /// </summary>
    public class InventoryItem<TItem> : InventoryItem,IInventoryItem<TItem> 
    {
        private TItem _item;

        public InventoryItem(InventoryItemType itemType, [NotNull] TItem item, int count = 0) : base(itemType, count)
        {
            if (IsNull(item)) throw new System.ArgumentNullException(nameof(item));
            _item = item;
        }
        
        /// <inheritdoc />
        public TItem item => _item;

        public override string ToString()
            => $"{nameof(InventoryItem)}{{itemType={itemType}, item={(IsNull(item) ? "null" : item + string.Empty)}, count={count}}}";
        
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            _item = default(TItem);
        }
        /// <summary>
        /// Treats a value as null only when its static type is a class and it equals null. For any
        /// other type argument, value types included, it returns false, so such items are never
        /// rejected.
        /// </summary>
        protected bool IsNull<TValue>(TValue val)
        {
            if (typeof(TValue).IsClass) 
                return object.Equals(val, default(TValue));
            return false;
        }
    }

    /// <summary>
    /// Also carries a product, which can be assigned after construction and stays null until then;
    /// disposal resets it.
    /// </summary>
    public class InventoryItem<TItem, TProduct> : InventoryItem<TItem>, IInventoryItem<TItem, TProduct>, IProductModel<TProduct> where TProduct : class, IProduct
    {
        public InventoryItem(InventoryItemType itemType, [NotNull] TItem item, int count = 0) : base(itemType, item, count)
        {
        }
    
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            product = default(TProduct);
        }

        public TProduct product { get; set; }
    }
}
