/*
 * Displays one dialog participant: a name text, a name panel and an emotion sprite. Each of the
 * three display properties can be assigned once in code. SetEmotion marks the active speaker by
 * showing the name panel at full scale and color, while the listener gets a dimmed, shrunken
 * sprite; mirroring flips only the horizontal scale.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Dialog
{
    /// <summary>
    /// Представление собеседника в диалоге.
    /// </summary>
    public class DialogPanelCollocutorView : UIComponentView, IDialogPanelCollocutorView
    {
        /// <summary>
        /// Компонент отображения изображения эмоции.
        /// </summary>
        [SerializeField]
        private UIImageField _emotionDisplay;

        /// <summary>
        /// Компонент отображения имени собеседника.
        /// </summary>
        [SerializeField]
        private UITextMeshProField _nameDisplay;

        /// <summary>
        /// Компонент панели имени собеседника.
        /// </summary>
        [SerializeField]
        private UIComponentViewField _namePanelDisplay;

        #region - Public -

        /// <summary>
        /// The setter works only while the field is null: it creates a new field holding the value,
        /// and any later assignment throws InvalidOperationException. The other two display
        /// properties follow the same rule.
        /// </summary>
        public IUIImage emotionDisplay
        {
            get => _emotionDisplay?.value;
            set
            {
                if (_emotionDisplay == null)
                {
                    _emotionDisplay = new UIImageField();
                }
                else
                {
                    throw new InvalidOperationException("Emotion display already set");
                }

                _emotionDisplay.value = value;
            }
        }

        public IUITextMeshPro nameDisplay
        {
            get => _nameDisplay?.value;
            set
            {
                if (_nameDisplay == null)
                {
                    _nameDisplay = new UITextMeshProField();
                }
                else
                {
                    throw new InvalidOperationException("Name display already set");
                }

                _nameDisplay.value = value;
            }
        }

        public IUIComponentView namePanelDisplay
        {
            get => _namePanelDisplay?.value;
            set
            {
                if (_namePanelDisplay == null)
                {
                    _namePanelDisplay = new UIComponentViewField();
                }
                else
                {
                    throw new InvalidOperationException("Name panel already set");
                }

                _namePanelDisplay.value = value;
            }
        }

        /// <summary>
        /// nameDisplay must be assigned first, because its text is set without a null check.
        /// </summary>
        public void SetName(string value)
        {
            nameDisplay.text = value;
        }

        /// <summary>
        /// Both emotionDisplay and namePanelDisplay must be assigned first.
        /// </summary>
        public void SetEmotion(ISprite value, bool isCurrent, bool isMirror)
        {
            var emotionDisplay = this.emotionDisplay;
            emotionDisplay.SetSprite(value);

            namePanelDisplay.SetActive(isCurrent);
            // A listener is tinted light gray, at 85% of each color channel.
            emotionDisplay.color = isCurrent ? Color.white : new Color(0.85f, 0.85f, 0.85f);

            // Only X is negated for mirroring, so the vertical scale stays positive. For example,
            // a mirrored listener gets scaleX -0.85 and scaleY 0.85.
            var scale = isCurrent ? 1f : 0.85f;
            var scaleY = scale;
            if (isMirror)
            {
                scale = -scale;
            }

            emotionDisplay.scaleX = scale;
            emotionDisplay.scaleY = scaleY;
        }

        public override String ToString() => $"{nameof(DialogPanelCollocutorView)}{{name={name}}}";

        protected override void DoManagedDispose()
        {
            // The base class is disposed first, then each of the three fields.
            base.DoManagedDispose();
            
            _emotionDisplay?.Dispose();
            _emotionDisplay = null;

            _nameDisplay?.Dispose();
            _nameDisplay = null;

            _namePanelDisplay?.Dispose();
            _namePanelDisplay = null;
        }

        #endregion
    }

    /// <summary>
    /// Поле компонента представления собеседника в диалоге.
    /// </summary>
    [Serializable]
    public class DialogPanelCollocutorViewField : SerializableField<DialogPanelCollocutorView, IDialogPanelCollocutorView>
    {
    }
}
