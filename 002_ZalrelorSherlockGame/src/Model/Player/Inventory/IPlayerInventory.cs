using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Player.Inventory
{
    /// <summary>
    /// Хранилище инвентаря.
    /// </summary>
    public interface IPlayerInventory : IModel<IPlayer>, IStringRepresentable
    {
        /// <summary>
        /// Установить значения.
        /// </summary>
        /// <param name="boostersList"></param>
        void Setup([NotNull, NotEmpty] IList<IInventoryItem<BoosterType, IBoosterProduct>> boostersList);

        /// <summary>
        /// Активные бустеры.
        /// </summary>
        IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters { get; }

        /// <summary>
        /// Пассивные бустеры.
        /// </summary>
        IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters { get; }

        /// <summary>
        /// Выбрать бустер указанного типа.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [NotNull]
        IInventoryItem<BoosterType, IBoosterProduct> GetBooster(BoosterType type);

        /// <summary>
        /// Обновить информацию.
        /// </summary>
        /// <param name="data"></param>
        void Update([NotNull] IList<InventoryItemData> data);
    }
}
