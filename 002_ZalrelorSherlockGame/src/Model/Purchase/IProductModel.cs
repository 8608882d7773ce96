/*
 * Links models to products: IProductModel exposes a settable, nullable product of a fixed product
 * type, while IProductTarget takes any IProduct through SetProduct.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Модель, привязанная к товару.
    /// </summary>
    public interface IProductModel<TProduct> : IModel, IStringRepresentable
        where TProduct : IProduct
    {
        /// <summary>
        /// Продукт покупки.
        /// </summary>
        [CanBeNull]
        TProduct product { get; set; }
    }
    
    public interface IProductTarget
    {
        /// <summary>
        /// Null is allowed here; IMissionAction is one implementer of this interface.
        /// </summary>
        void SetProduct([CanBeNull] IProduct product);
    }
}
