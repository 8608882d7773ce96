/*
 * Declares a callback invoked with a product class as its generic type argument.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public interface IActionByProductType
    {
        void Invoke<TProduct>()
            where TProduct : class, IProduct;
    }
}
