using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Покупка.
    /// </summary>
    public interface IPurchaseItem : IModel, IStringRepresentable
    {
        /// <summary>
        /// Уникальный идентификатор товара в market'е.
        /// </summary>
        [NotNull]
        string uid { get; }

        /// <summary>
        /// Тип.
        /// </summary>
        PurchaseItemType type { get; }

        /// <summary>
        /// Цена.
        /// </summary>
        [NotNull]
        IPrice price { get; }
    }
}
