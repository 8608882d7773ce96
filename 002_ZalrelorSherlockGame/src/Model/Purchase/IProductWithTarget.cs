using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Продукт с указанием целевой модели.
    /// </summary>
    public interface IProductWithTarget<TTarget> : IProduct
        where TTarget : IProductTarget
    {
        /// <summary>
        /// Model the purchase applies to.
        /// </summary>
        TTarget target { get; }
    }
}
