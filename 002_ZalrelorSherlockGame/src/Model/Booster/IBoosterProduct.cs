using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Model.Booster
{
    /// <summary>
    /// A booster product. Check both isAvailable and availabilityLevel before offering it, because
    /// they are separate members.
    /// </summary>
    public interface IBoosterProduct : IIconProduct, IDescProduct, IImageProduct
    {
        /// <summary>
        /// Количество бустеров.
        /// </summary>
        int count { get; }
        /// <summary>
        /// Тип бустера.
        /// </summary>
        BoosterType type { get; }
        /// <summary>
        /// Доступен ли.
        /// </summary>
        bool isAvailable { get; }
        /// <summary>
        /// Уровень, начиная с которого доступен.
        /// </summary>
        int availabilityLevel { get; }
    }
}
