/*
 * Renders one coin pack product: its icon, its coin amount, its formatted price on a buy button,
 * and a visual state chosen from the product badge. OnDataChanged refreshes these displays from
 * the current data. Start attaches the buy handler, and a buy click asks the purchase context to
 * buy the shown product. Display parts are set once, either serialized or through set-once
 * properties, and disposal detaches the handler and releases each part.
 */
using System;
using UnityEngine;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    public class CoinPackRenderer :
        DataRenderer<ICoinPackProduct, IPurchaseDataContext>,
        ICoinPackRenderer
    {
        [SerializeField]
        private UITextMeshProField _countDisplay;

        [SerializeField]
        private UIButtonWithCostField _buyButton;

        [SerializeField]
        private UIImageField _iconDisplay;

        [SerializeField]
        private UILimitedOfferComponentField _limitedOfferComponent;

        /// <summary>
        /// Switches the renderer between the Common, Bestseller and BestDeal states in
        /// OnDataChanged.
        /// </summary>
        [SerializeField]
        private CoinPackRendererStateBehaviourField _stateComponent;

        /// <summary>
        /// Each setter below creates its backing field on first assignment and throws
        /// InvalidOperationException if one already exists, so each part can be set only once.
        /// </summary>
        public IUITextMeshPro countDisplay
        {
            get => _countDisplay?.value;
            set
            {
                if (_countDisplay == null) _countDisplay = new UITextMeshProField();
                else throw new InvalidOperationException("Count display already set");
                _countDisplay.value = value;
            }
        }

        public IUIButtonWithCost buyButton
        {
            get => _buyButton?.value;
            set
            {
                if (_buyButton == null) _buyButton = new UIButtonWithCostField();
                else throw new InvalidOperationException("Buy button display already set");
                _buyButton.value = value;
            }
        }

        public IUILimitedOfferComponent limitedOfferComponent
        {
            get => _limitedOfferComponent?.value;
            set
            {
                if (_limitedOfferComponent == null) _limitedOfferComponent = new UILimitedOfferComponentField();
                else throw new InvalidOperationException("Limited offer component already set");
                _limitedOfferComponent.value = value;
            }
        }

        public IUIImage iconDisplay
        {
            get => _iconDisplay?.value;
            set
            {
                if (_iconDisplay == null) _iconDisplay = new UIImageField();
                else throw new InvalidOperationException("Icon display already set");
                _iconDisplay.value = value;
            }
        }

        public IStateBehaviour<CoinPackRendererState> stateComponent
        {
            get => _stateComponent?.value;
            set
            {
                if (_stateComponent == null) _stateComponent = new CoinPackRendererStateBehaviourField();
                else throw new InvalidOperationException("Icon display already set");
                _stateComponent.value = value;
            }
        }

        /// <summary>
        /// The buy handler is attached only here, so a buy button assigned after this call gets no
        /// handler.
        /// </summary>
        public void Start()
        {
            buyButton?.AddTriggerCallback(this.OnBuyButtonClicked);
        }

        /// <summary>
        /// Null data clears the icon, count and cost to null and resets the state to Common.
        /// </summary>
        protected override void OnDataChanged(string propertyName = null)
        {
            if (iconDisplay != null)
                iconDisplay.resource = _data?.iconRes;

            if (countDisplay != null)
                countDisplay.text = _data?.amountCoins.ToString();

            if (buyButton != null)
                buyButton.cost = _data?.purchaseItem.price.Format();

            // Badge mapping: Bestseller and BestDeal pick their own states and any other badge
            // stays Common; for example, a BestDeal pack sets the BestDeal state.
            var newState = CoinPackRendererState.Common;
            if (_data != null)
            {
                switch (_data.badge)
                {
                    case ProductBadge.Bestseller:
                        newState = CoinPackRendererState.Bestseller;
                        break;
                    case ProductBadge.BestDeal:
                        newState = CoinPackRendererState.BestDeal;
                        break;
                }
            }

            stateComponent?.SetState(newState);
        }

        public override string ToString() => "CoinPackRenderer{}";

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            // The handler is removed while the button field still exists, because after disposal
            // the getter returns null.
            buyButton?.RemoveTriggerCallback(this.OnBuyButtonClicked);
            _buyButton?.Dispose();
            _buyButton = null;

            _countDisplay?.Dispose();
            _countDisplay = null;

            // The icon's resource is detached before its field is disposed.
            if (_iconDisplay?.value != null)
                _iconDisplay.value.resource = null;
            _iconDisplay?.Dispose();
            _iconDisplay = null;

            _stateComponent?.Dispose();
            _stateComponent = null;

            _limitedOfferComponent?.Dispose();
            _limitedOfferComponent = null;
        }

        /// <summary>
        /// Buys only when data is set; if no context is set the click does nothing.
        /// </summary>
        private void OnBuyButtonClicked(ITrigger trigger)
        {
            if (_data != null) _context?.Purchase(_data);
        }
    }
}
