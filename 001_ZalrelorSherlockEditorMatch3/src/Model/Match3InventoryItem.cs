/*
 * Wraps a booster inventory item so that reads of type, count and booster pass through to it,
 * while attempts to change the count are ignored. The product can be read and replaced, and both
 * operations go straight to the wrapped item.
 */
using System;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Editor.Match3.Model
{
    public class Match3InventoryItem<TItem, TProduct> : Model<IPlayerInventory>, IInventoryItem<BoosterType, IBoosterProduct>
    {
        [NotNull]
        private readonly IInventoryItem<BoosterType, IBoosterProduct> _model;

        public Match3InventoryItem([NotNull] IInventoryItem<BoosterType, IBoosterProduct> model)
        {
            // Rejecting null here guarantees that every later member can use _model without
            // checking it.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            _model = model;
        }

        #region IInventoryItem

        public InventoryItemType itemType => _model.itemType;

        public int count => _model.count;

        /// <summary>
        /// The empty body means callers can never change count through this wrapper. It always
        /// reports the wrapped item's value.
        /// </summary>
        public void SetCount(int value)
        {
        }

        #endregion

        #region IItemModel<BoosterType>

        public BoosterType item => _model.item;

        #endregion

        #region IProductModel<IBoosterProduct>

        public IBoosterProduct product
        {
            get => _model.product;
            set => _model.product = value;
        }

        #endregion

        public override string ToString()
        {
            // nameof on a generic type yields the bare name without type arguments, so every
            // instantiation prints "Match3InventoryItem".
            return nameof(Match3InventoryItem<TItem, TProduct>);
        }

        /// <summary>
        /// Nothing is released here. The wrapped model is left to its owner.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}
