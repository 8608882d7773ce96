/*
 * Purchasable product that speeds up a mission action's timer, with a price that shrinks as the
 * timer's value falls relative to the action's total seconds. The constructor subscribes to the
 * action's PropertyChanged event. When a change shows a running timer, the handler registers a
 * per-second callback once. Each tick sets the price multiplier to valueSeconds divided by the
 * total, floored at 10 percent and at an absolute price of 10. Disposal detaches the product from
 * the action, removes the subscriptions and clears the price.
 */
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using System;
using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer
{
    public class SpeedUpActionTimerProduct : Purchase.Product, ISpeedUpActionTimerProduct
    {
        /// <summary>
        /// The two lower bounds for the scaled price: at least 10 percent of the base value, and
        /// never less than 10 in absolute terms.
        /// </summary>
        private const int MIN_PRICE = 10;
        private const int MIN_PERCENT = 10;

        private IMissionAction _action;

        /// <summary>
        /// Read once from the item's price at construction; every proportion is computed against
        /// this stored value.
        /// </summary>
        private uint _priceValue;
        private IPrice _price;
        /// <summary>
        /// Guards the per-second registration so it happens only once per product.
        /// </summary>
        private bool _timerStarted;

        public IMissionAction target => _action;

        #region Constructors

        public SpeedUpActionTimerProduct([NotNull]IPurchaseItem item, [NotNull]IMissionAction action) : base(item)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            _action = action;
            _price = item.price;
            _priceValue = _price.value;

            // If the action already has a running timer, no callback is registered until the
            // action raises PropertyChanged.
            AddActionTimerControl();
        }

        #endregion Constructors

        public override string ToString() => $"SpeedUpActionTimerProduct{{purchaseItem={purchaseItem?.ToString() ?? "null"}, target={target.GetDefaultStringRepresentation()}}}";

        #region Management

        private void AddActionTimerControl()
        {
            _action.PropertyChanged += OnActionChangedHandler;
            _timerStarted = false;
        }

        /// <summary>
        /// Example: base 200, total 600 s, 300 s left gives 0.5. With 30 s left, 0.05 is raised to
        /// 0.1, and 200 × 0.1 = 20 is kept. With base 50, 0.1 gives 5, which is below 10, so the
        /// proportion becomes 10/50 = 0.2.
        /// </summary>
        private void OnActionTimerSecondPassed(ITimer timer)
        {
            var all = _action.totalTimerSeconds;
            var current = timer.valueSeconds;
            // Only a value below the total changes the multiplier. With a total of 0, a
            // non-negative value never passes this test, so no division by zero happens.
            if (current < all)
            {
                var proportion = current / (double)all;
                var minProportion = MIN_PERCENT / 100d;
                if (proportion < minProportion)
                {
                    proportion = minProportion;
                }

                if (_priceValue * proportion < MIN_PRICE)
                {
                    proportion = MIN_PRICE / (double)_priceValue;
                }

                _price.multiplier = proportion;
            }
            else
            {
                _action.timer?.RemoveOnCompleteCallback(OnActionTimerSecondPassed);
            }
        }

        #endregion Management

        #region Dispose

        protected override void DoManagedDispose()
        {
            // _action is null only after an earlier dispose, so disposing a second time skips the
            // unsubscribe steps.
            if (_action != null)
            {
                _action.SetProduct(null);
                _action.timer?.RemoveOnSecondPassedCallback(OnActionTimerSecondPassed);
                _action.PropertyChanged -= OnActionChangedHandler;
                _action = null;
            }

            _price = null;
            _priceValue = 0;

            // The base product is disposed last, after the action and the price have been
            // released.
            base.DoManagedDispose();
        }

        #endregion Dispose

        #region EventHandlers

        /// <summary>
        /// PropertyChanged may fire many times, and _timerStarted keeps the registration to one. A
        /// timer that exists but is not yet running is picked up on a later change.
        /// </summary>
        private void OnActionChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            // Если у действия появился таймер
            if (_action.timer != null && _action.timer.isRunning && !_timerStarted)
            {
                _action.timer?.AddOnSecondPassedCallback(OnActionTimerSecondPassed);
                _timerStarted = true;
            }
        }

        #endregion
    }
}
