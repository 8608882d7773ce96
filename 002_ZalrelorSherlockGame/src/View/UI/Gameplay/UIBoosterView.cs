/*
 * Shows one booster inventory item as an icon, a count and a visual state, and passes clicks on to
 * the booster context. Assigning source stores the item through SetData, after which OnDataChanged
 * does three things: it works out the state from the product and count, greys the icon when the
 * state is Unavailable, and updates the counter. Start registers the click callback and
 * DoManagedDispose removes it. Between those two calls a click reaches OnButtonClicked, which
 * hands the current item to the context.
 */
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Gameplay
{
    public class UIBoosterView : DataRenderer<IInventoryItem<BoosterType, IBoosterProduct>, 
        IBoosterContext>, IBoosterView
    {
        [SerializeField]
        protected UIBoosterViewStateBehaviourField _stateBehaviour;
        
        [SerializeField]
        private float _cornersRadius = -1;
        
        [SerializeField]
        private Material _grayscaleMaterial;

        [SerializeField]
        private UIImageField _icon;

        [SerializeField]
        private UIMultiButtonField _clickButton;
        
        [SerializeField]
        private UICounterTextTMPField _counter;
       
        public IInventoryItem<BoosterType, IBoosterProduct> source
        {
            get { return _data; }
            set { SetData(value); }
        }

        public float cornersRadius
        {
            get { return _cornersRadius; }
        }

        public void Start()
        {
            _clickButton?.value?.AddTriggerCallback(OnButtonClicked);
        }

        /// <summary>
        /// Maps the local rect's min and max corners into world space and builds a rect from them.
        /// For example, a 100x40 rect centred on a transform at (100,200) with unit scale gives x
        /// 50..150 and y 180..220.
        /// </summary>
        public Rect GetHighlightRect()
        {
            var rectTransform = GetComponent<RectTransform>();
            var rect = rectTransform.rect;
            var worldMin = rectTransform.TransformPoint(rect.min);
            var worldMax = rectTransform.TransformPoint(rect.max);
            return Rect.MinMaxRect(worldMin.x, worldMin.y, worldMax.x, worldMax.y);
        }

        public override string ToString()
        {
            return $"{nameof(UIBoosterView)}{{}}";
        }

        public Rect GetBounds()
        {
            return this.GetUIBoundsInWorldSpace(0f);
        }
        
        protected override void OnDataChanged(string propertyName = null)
        {
            var inventoryItem = _data;
            var product = inventoryItem?.product;
       
            // None is kept when there is no item or no product. An available product gives
            // Available only with a positive count, so a count of 0 gives Unavailable, as does any
            // product that is not available.
            var state = UIBoosterViewState.None;
            var count = inventoryItem?.count ?? 0;

            if (product != null)
            {
                if (product.isAvailable)
                {
                    state = count > 0 ? UIBoosterViewState.Available : UIBoosterViewState.Unavailable;
                }
                else
                {
                    state = UIBoosterViewState.Unavailable;
                }
            }

            _stateBehaviour?.value?.SetState(state);
           
            var icon = _icon?.value;
            if (icon != null)
            {
                icon.resource = product?.iconRes;
                // Setting the material back to null for every state but Unavailable removes an
                // earlier grayscale tint once the data changes.
                icon.material = state == UIBoosterViewState.Unavailable ? _grayscaleMaterial : null;
            }

            
            if (_counter?.value != null)
            {
                _counter.value.counterValue = count;
            }
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            
            _icon?.Dispose();
            _icon = null;
            
            _counter?.Dispose();
            _counter = null;
            
            if (_clickButton != null)
            {
                // The callback is removed before the field is disposed, while its value can still
                // be reached.
                _clickButton.value?.RemoveTriggerCallback(OnButtonClicked);
                _clickButton.Dispose();
                _clickButton = null;
            }
            
            _stateBehaviour?.Dispose();
            _stateBehaviour = null;

            _grayscaleMaterial = null;
        }

        /// <summary>
        /// Does nothing without an item; it is virtual so a subclass can act first and then call
        /// this, as the selectable view does.
        /// </summary>
        protected virtual void OnButtonClicked(ITrigger trigger)
        {
            if (_data != null)
            {
                _context?.ApplyTrigger(_data);
            }
        }
    }
}
