/*
 * Purchase product for restoring lives; it adds nothing to the base product except a log string,
 * which prints null when no purchase item is attached.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.Player.Lives
{
    /// <inheritdoc cref="IRestoreLivesProduct" />
    public class RestoreLivesProduct : Purchase.Product, IRestoreLivesProduct
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="item">Модель покупки.</param>
        public RestoreLivesProduct([NotNull] IPurchaseItem item) : base(item)
        {
        }

        public override string ToString() => $"{nameof(RestoreLivesProduct)}{{purchaseItem={purchaseItem?.ToString() ?? "null"}}}";
    }
}
