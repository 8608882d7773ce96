/*
 * Purchase product for a period of unlimited lives, carrying its duration in seconds alongside the
 * purchase item.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.Player.Lives
{
    /// <inheritdoc cref="IUnlimitedLivesProduct" />
    public class UnlimitedLivesProduct : Purchase.Product, IUnlimitedLivesProduct
    {
        private uint _timeSeconds;
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="item">Модель покупки.</param>
        /// <param name="timeSeconds">Длительность в секундах.</param>
        public UnlimitedLivesProduct([NotNull] IPurchaseItem item, uint timeSeconds) : base(item)
        {
            // A zero duration is rejected; since the value is unsigned, any accepted duration is
            // at least one second.
            if (timeSeconds == 0) throw new ArgumentOutOfRangeException(nameof(timeSeconds));
            this._timeSeconds = timeSeconds;
        }
        
        /// <inheritdoc />
        public uint timeSeconds => _timeSeconds;

        public override string ToString()
            => $"{nameof(UnlimitedLivesProduct)}{{purchaseItem={purchaseItem?.ToString() ?? "null"}, timeSeconds={timeSeconds}}}";

        /// <summary>
        /// Disposal zeroes the duration after the base cleanup, so a disposed product reports 0
        /// seconds, a value the constructor never allows.
        /// </summary>
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            _timeSeconds = 0;
        }
    }
}
