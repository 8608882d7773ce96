/*
 * Panel component that joins a text label, an infinity counter and a clickable area whose trigger
 * it exposes as addTrigger. Assigned text is cached in _text, so text set before a text display
 * exists is pushed into the display once one is attached through textDisplay. Any serialized field
 * may be missing; the getters then return null instead of throwing.
 */
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Component
{
    /// <summary>
    /// Панель отображения свойства: количество и иконка.
    /// </summary>
    [DisallowMultipleComponent]
    [UsedImplicitly]
    public class PropertyIconPanel : UIComponent, IPropertyIconPanel
    {
        [SerializeField]
        private ClickableAreaField _clickableArea;

        [SerializeField]
        private UITextMeshProField _textDisplay;

        [SerializeField]
        private UIInfinityCounterField _iconCounterDisplay;

        /// <summary>
        /// Last text assigned through text, kept so it can be replayed into a display attached
        /// later.
        /// </summary>
        private string _text;

        public ITrigger addTrigger => _clickableArea?.value;

        public string text
        {
            // Reads from the live display first, then the cache, then falls back to an empty
            // string, so the result is never null.
            get => _textDisplay?.value?.text ?? _text ?? string.Empty;

            // The value is cached even when no display exists; the error is only logged.
            set
            {
                _text = value;
                if (_textDisplay?.value != null)
                {
                    _textDisplay.value.text = value;
                }
                else
                {
                    ULog.Error($"{this}: Trying to set text, while textDisplay is not defined.");
                }
            }
        }

        public IInfinityCounter iconCounter => _iconCounterDisplay?.value;

        /// <summary>
        /// Creates the field on demand and copies any cached text into the new display before
        /// storing it. Assigning null keeps the cache.
        /// </summary>
        public IUITextMeshPro textDisplay
        {
            get => _textDisplay?.value;
            set
            {
                if (_textDisplay == null)
                {
                    _textDisplay = new UITextMeshProField();
                }

                if (_text != null && value != null)
                {
                    value.text = _text;
                }

                _textDisplay.value = value;
            }
        }

        /// <summary>
        /// Same on-demand creation as textDisplay, but no value is carried over to the new counter.
        /// </summary>
        public IUIInfinityCounter iconCounterDisplay
        {
            get => _iconCounterDisplay?.value;
            set
            {
                if (_iconCounterDisplay == null)
                {
                    _iconCounterDisplay = new UIInfinityCounterField();
                }

                _iconCounterDisplay.value = value;
            }
        }

        public override string ToString()
        {
            return $"{nameof(PropertyIconPanel)}{{name={name}}}";
        }

        /// <summary>
        /// Disposes each field before dropping it and clears the cached text, so a later text read
        /// returns an empty string.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _clickableArea?.Dispose();
            _clickableArea = null;
            
            _textDisplay?.Dispose();
            _textDisplay = null;
            
            _iconCounterDisplay?.Dispose();
            _iconCounterDisplay = null;

            _text = null;
        }
    }
}
