/*
 * Holds the player's booster stacks and splits them into active and passive views. Setup must run
 * first: it takes one model per booster type, makes this inventory the parent of each, and builds
 * the two filtered lists, which share the same item instances as the full list. GetBooster looks
 * an item up by type. Update writes stored counts into the existing items without replacing them.
 * Disposal disposes and clears all three lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Assertions;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.Player.Inventory
{
    /// <inheritdoc cref="IPlayerInventory" />
    public class PlayerInventory : Model<IPlayer>, IPlayerInventory
    {
        [DisposeMode(DisposeModeType.Required)]
        private IModelList<IInventoryItem<BoosterType, IBoosterProduct>> _boosters;

        private bool _setupCompleted;

        private IModelList<IInventoryItem<BoosterType, IBoosterProduct>> _activeBoosters;

        private IModelList<IInventoryItem<BoosterType, IBoosterProduct>> _passiveBoosters;

        /// <inheritdoc />
        public IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters => _activeBoosters;

        /// <inheritdoc />
        public IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters => _passiveBoosters;

        /// <summary>
        /// Выполнить сетап инвентаря.
        /// </summary>
        /// <param name="boostersList">Список моделей бустеров.</param>
        public void Setup([NotNull] IList<IInventoryItem<BoosterType, IBoosterProduct>> boostersList)
        {
            // Rejects null and empty input, then requires exactly one entry fewer than the number
            // of BoosterType values; GetBooster treats None as invalid. An enum with five values,
            // for instance, needs four models. Only the count is checked here, so a missing type
            // surfaces later as GetBooster's invalid-data exception.
            if (boostersList == null || boostersList.Count == 0)
                throw new ArgumentNullOrEmptyException(nameof(boostersList), boostersList);

            var count = boostersList.Count;
            if (Enum.GetValues(typeof(BoosterType)).Length - 1 != count)
                throw new ArgumentException("Should have models for all known boosters", nameof(boostersList));

            _boosters = new ModelList<IInventoryItem<BoosterType, IBoosterProduct>>(boostersList);

            for (var i = 0; i < count; i++)
            {
                // Each item gets this inventory as its parent before the active and passive views
                // are built.
                _boosters[i].parent = this;
            }

            SetupBoosterLists();

            // Set last, so a Setup that throws leaves GetBooster refusing calls.
            _setupCompleted = true;
        }

        /// <summary>
        /// Checks run in order: setup is done, the inventory is not disposed, then the type is
        /// defined and not None. The lookup is a linear scan that returns the first item whose item
        /// equals the type.
        /// </summary>
        public IInventoryItem<BoosterType, IBoosterProduct> GetBooster(BoosterType type)
        {
            if (!_setupCompleted)
            {
                throw new InvalidOperationException("Setup not completed");
            }

            if (_boosters == null)
            {
                throw CreateObjectDisposedException();
            }

            if (!Enum.IsDefined(typeof(BoosterType), type) || type == BoosterType.None)
            {
                throw new System.ComponentModel.InvalidEnumArgumentException(nameof(type), (int) type, typeof(BoosterType));
            }

            for (int i = 0, length = _boosters.count; i < length; i++)
            {
                var item = _boosters[i];
                if (item.item == type)
                {
                    return item;
                }
            }

            throw new InvalidOperationException("Invalid data. No item for booster " + type);
        }

        /// <inheritdoc />
        public void Update(IList<InventoryItemData> data)
        {
            // Setup must have run, as _boosters is read directly. Each booster takes the count of
            // the first entry whose itemId equals the booster type's integer value; the entry's
            // type column is not compared, and a booster with no entry is set to 0.
            for (int i = 0, length = _boosters.count; i < length; i++)
            {
                var item = _boosters[i];
                var type = (int) item.item;

                var count = 0;
                for (int j = 0, length2 = data.Count; j < length2; j++)
                {
                    var entry = data[j];

                    if (type == entry.itemId)
                    {
                        count = entry.count;
                        break;
                    }
                }

                item.SetCount(count);
            }
        }

        public override string ToString() =>
            $"{nameof(PlayerInventory)}{{activeBoosters={EnumerableToString(_activeBoosters, intLog: false)}, passiveBoosters={EnumerableToString(_passiveBoosters, intLog: false)}}}";

        protected override void DoManagedDispose()
        {
            ((IDisposable) _boosters)?.Dispose();
            _boosters = null;

            ((IDisposable) _activeBoosters)?.Dispose();
            _activeBoosters = null;

            ((IDisposable) _passiveBoosters)?.Dispose();
            _passiveBoosters = null;
        }

        /// <summary>
        /// Boosters reporting active go to the active list; otherwise, passive ones go to the
        /// passive list. A booster that is neither, or a null slot, appears in no view but stays
        /// reachable through GetBooster.
        /// </summary>
        private void SetupBoosterLists()
        {
            var count = _boosters.count;
            _activeBoosters = new ModelList<IInventoryItem<BoosterType, IBoosterProduct>>();
            _passiveBoosters = new ModelList<IInventoryItem<BoosterType, IBoosterProduct>>();

            for (var i = 0; i < count; i++)
            {
                var booster = _boosters[i];
                if (booster != null)
                {
                    if (booster.item.IsActive())
                    {
                        _activeBoosters.Add(booster);
                    }
                    else if (booster.item.IsPassive())
                    {
                        _passiveBoosters.Add(booster);
                    }
                }
            }
        }
    }
}
