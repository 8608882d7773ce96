/*
 * Shows an InfCounterValue by switching between a text display for finite numbers and an image for
 * infinity. Displays are refreshed only inside the value setter, so a display attached later
 * through textDisplay or infinityDisplay keeps its old state until the next assignment.
 */
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Component
{
    /// <summary>
    /// Отображает счетчик, с поддержкой бесконечности
    /// </summary>
    [UsedImplicitly]
    public class UIInfinityCounter : UIComponent, IUIInfinityCounter
    {
        [SerializeField]
        private UITextMeshProField _textDisplay;

        [SerializeField]
        private UIImageField _infinityDisplay;

        private InfCounterValue _value = InfCounterValue.zero;

        /// <summary>
        /// Example: 3 sets the text to "3", shows the text and hides the image. infinite clears the
        /// text, hides it and shows the image. A missing display is skipped.
        /// </summary>
        public InfCounterValue value
        {
            get => _value;

            set
            {
                _value = value;
                if (textDisplay != null)
                {
                    textDisplay.text = value.isInfinite ? string.Empty : value.ToString();
                    textDisplay.SetActive(!value.isInfinite);
                }

                infinityDisplay?.SetActive(value.isInfinite);
            }
        }

        /// <summary>
        /// The field is created on demand, so a display can be attached from code when none was
        /// serialized.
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

                _textDisplay.value = value;
            }
        }

        public IUIImage infinityDisplay
        {
            get => _infinityDisplay?.value;
            set
            {
                if (_infinityDisplay == null)
                {
                    _infinityDisplay = new UIImageField();
                }

                _infinityDisplay.value = value;
            }
        }

        public override string ToString()
        {
            return $"{nameof(UIInfinityCounter)}{{name={name}}}";
        }

        /// <summary>
        /// Disposes both fields and drops them. The stored value is kept.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _textDisplay?.Dispose();
            _textDisplay = null;
            
            _infinityDisplay?.Dispose();
            _infinityDisplay = null;
        }
    }
}
