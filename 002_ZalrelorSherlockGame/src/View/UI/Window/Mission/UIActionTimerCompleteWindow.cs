/*
 * Offers, in a store window, to speed up a mission action's running timer, and closes itself once
 * that timer finishes. Setup validates its inputs and fills the header, motivation text,
 * countdown, character image and button price. It then subscribes to the action's property
 * changes, the timer's completion and the close button. The timer and action exits, the close
 * button and DoClearOnClosed all run RemoveListeners, which undoes those subscriptions and drops
 * the product. DoManagedDispose releases the view fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.View.UI.Timer;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Mission
{
    public class UIActionTimerCompleteWindow : UIStoreWindowBase<object>, IUIActionTimerCompleteWindow
    {
        public override SherlockWindow window
        {
            get { return SherlockWindow.ActionTimerComplete; }
        }

        /// <summary>
        /// Built from the stored speed-up product. RemoveListeners resets that field to null, so
        /// after any exit path the helper is given null instead.
        /// </summary>
        public override IReadOnlyList<IProduct> products
        {
            get { return GetProducts(_speedUpActionTimerProduct); }
        }

        public IUIButtonWithCost buyButton
        {
            get { return _buyButton?.value; }
        }

        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private UIWindowHeaderField _headerDisplay;

        [SerializeField]
        private UITextMeshProField _motivationDisplay;

        [SerializeField]
        private UIButtonWithCostField _buyButton;

        [SerializeField]
        private UICountDownTimerField _timer;

        [SerializeField]
        private UIImageField _characterImage;

        /// <summary>
        /// The action and its timer are kept so RemoveListeners can unsubscribe from the same
        /// objects Setup subscribed to.
        /// </summary>
        private IMissionAction _missionAction;

        private ITimer _actionTimer;

        private ISpeedUpActionTimerProduct _speedUpActionTimerProduct;

        public void Setup(IMissionAction missionAction, ISpeedUpActionTimerProduct speedUpActionTimerProduct,
            IResource<ISprite> characterImage)
        {
            if (missionAction == null)
                throw new ArgumentNullException("missionAction");

            if (speedUpActionTimerProduct == null)
                throw new ArgumentNullException("speedUpActionTimerProduct");

            if (characterImage == null)
                throw new ArgumentNullException("characterImage");

            // The timer is checked before any state is stored or any display is filled, so a
            // failing call leaves the window as it was.
            var timer = missionAction.timer;
            if (timer == null)
                throw new InvalidOperationException("Timer is not defined");

            _speedUpActionTimerProduct = speedUpActionTimerProduct;

            // set title for header
            var header = _headerDisplay?.value;
            if (header != null)
            {
                // Falls back to an empty string when the action has no parent or the parent's
                // title is null.
                header.title = missionAction.parent?.localizedTitle ?? String.Empty;
            }

            // set motivation
            if (_motivationDisplay?.value != null)
            {
                _motivationDisplay.value.text = missionAction.localizedMotivationText;
            }

            // set timer
            if (_timer?.value != null)
            {
                _timer.value.source = timer;
            }

            // set character image
            if (_characterImage?.value != null)
            {
                _characterImage.value.resource = characterImage;
                _characterImage.value.SetNativeSize();
            }

            // set price for button
            if (_buyButton?.value != null)
            {
                _buyButton.value.price = speedUpActionTimerProduct.purchaseItem.price;
            }

            // add listeners
            _actionTimer = timer;
            _missionAction = missionAction;
            _missionAction.PropertyChanged += OnActionPropertyChanged;
            timer.AddOnCompleteCallback(OnTimerComplete);
            AddCloseButtonCallback(OnCloseButtonClicked);
        }

        public override string ToString()
        {
            return "UIActionTimerCompleteWindow{name=" + name + "}";
        }

        protected override void DoClearOnClosed()
        {
            RemoveListeners();
        }

        /// <summary>
        /// Releases the serialized view fields and forgets the action and timer without
        /// unsubscribing. Removing the handlers is left to RemoveListeners, which has to run first
        /// or the handlers stay attached to the action and timer.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _headerDisplay?.Dispose();
            _headerDisplay = null;

            _motivationDisplay?.Dispose();
            _motivationDisplay = null;

            _buyButton?.Dispose();
            _buyButton = null;

            _timer?.Dispose();
            _timer = null;

            _characterImage?.Dispose();
            _characterImage = null;

            _actionTimer = null;
            _missionAction = null;
        }

        /// <summary>
        /// Guards each reference against null, so it can run after DoManagedDispose. It keeps
        /// _actionTimer and _missionAction, so a repeated call targets the same objects again.
        /// </summary>
        private void RemoveListeners()
        {
            // remove listeners
            RemoveCloseButtonCallback(OnCloseButtonClicked);
            _actionTimer?.RemoveOnCompleteCallback(OnTimerComplete);

            if (_missionAction != null)
            {
                _missionAction.PropertyChanged -= OnActionPropertyChanged;
            }

            _speedUpActionTimerProduct = null;
        }

        private void OnCloseButtonClicked(IUIWindow obj)
        {
            RemoveListeners();
        }

        /// <summary>
        /// Listeners are removed before Close, so neither this callback nor the property handler
        /// runs again for this window.
        /// </summary>
        private void OnTimerComplete(ITimer obj)
        {
            RemoveListeners();
            Close();
        }

        /// <summary>
        /// Fires on any property change of the action but closes only once isTimerCompleted is
        /// true. This covers completion reported by the action rather than by the timer callback.
        /// </summary>
        private void OnActionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_missionAction.isTimerCompleted)
            {
                RemoveListeners();
                Close();
            }
        }

        string IBehaviour.name
        {
            get { return base.name; }
            set { base.name = value; }
        }
    }
}
