/*
 * Base for purchasable products; each one links to an IPurchaseItem holding its uid, type and
 * price.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Товар для покупки.
    /// </summary>
    public interface IProduct : IModel, IStringRepresentable
    {
        IPurchaseItem purchaseItem { get; }
    }
}
