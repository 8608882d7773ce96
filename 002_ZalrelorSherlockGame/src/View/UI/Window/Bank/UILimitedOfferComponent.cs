/*
 * Holds a countdown timer and a benefit text for a limited offer, each set once through its
 * property or serialized, and releases both on disposal.
 */
using System;
using UnityEngine;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.View.UI.Timer;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    public class UILimitedOfferComponent :
        UIComponent,
        IUILimitedOfferComponent
    {
        [SerializeField]
        private UICountDownTimerField _timerDisplay;

        [SerializeField]
        private UITextMeshProField _benefitDisplay;

        /// <summary>
        /// The setter creates the backing field on first assignment and throws
        /// InvalidOperationException if one already exists.
        /// </summary>
        public IUITextMeshPro benefitDisplay
        {
            get => _benefitDisplay?.value;
            set
            {
                if (_benefitDisplay == null) _benefitDisplay = new UITextMeshProField();
                else throw new InvalidOperationException("Benefit display already set");
                _benefitDisplay.value = value;
            }
        }

        /// <summary>
        /// Same set-once rule as benefitDisplay; the wrapped timer formats its own text from its
        /// source.
        /// </summary>
        public IUICountDownTimer timerDisplay
        {
            get => _timerDisplay?.value;
            set
            {
                if (_timerDisplay == null) _timerDisplay = new UICountDownTimerField();
                else throw new InvalidOperationException("Timer display already set");
                _timerDisplay.value = value;
            }
        }

        public void Setup()
        {
        }

        public override string ToString() => "UILimitedOfferComponent{}";

        protected override void DoManagedDispose()
        {
            // Each field is disposed and nulled, so both getters return null afterwards.
            _timerDisplay?.Dispose();
            _timerDisplay = null;

            _benefitDisplay?.Dispose();
            _benefitDisplay = null;
        }
    }
}
