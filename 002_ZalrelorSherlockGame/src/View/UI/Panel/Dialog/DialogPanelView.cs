/*
 * Holds the parts of the side dialog panel: the text of the current line, a skip icon with its
 * clickable area, and a view for each of the two speakers. Each part comes from a serialized field
 * or can be assigned once through its property. SetDialogLine writes the line text, and disposal
 * releases all five fields after the base class.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Dialog
{
    /// <summary>
    /// Представление боковой панели диалога.
    /// </summary>
    public class DialogPanelView : UIComponentView, IDialogPanelView
    {
        /// <summary>
        /// Компонент отображения строки с текстом диалога.
        /// </summary>
        [SerializeField]
        private UITextMeshProField _dialogLineTextDisplay;
        
        /// <summary>
        /// Компонент отображения изображения для пропуска диалога.
        /// </summary>
        [SerializeField]
        private UIImageField _skipLineIconDisplay;
        
        /// <summary>
        /// Компонент отображения области клика для пропуска диалога.
        /// </summary>
        [SerializeField]
        private ClickableAreaField _skipLineClickableArea;
        
        /// <summary>
        /// Компонент представления собеседника слева.
        /// </summary>
        [SerializeField]
        private DialogPanelCollocutorViewField _leftCollocutorView;

        /// <summary>
        /// Компонент представления собеседника справа.
        /// </summary>
        [SerializeField]
        private DialogPanelCollocutorViewField _rightCollocutorView;

        #region - Public -

        /// <summary>
        /// Assignment succeeds only while the field is null and creates a fresh field to hold the
        /// value. A second assignment throws InvalidOperationException, so a part cannot be swapped
        /// later. The other four properties follow the same rule.
        /// </summary>
        public IUITextMeshPro dialogLineTextDisplay
        {
            get => _dialogLineTextDisplay?.value;
            set
            {
                if (_dialogLineTextDisplay == null)
                {
                    _dialogLineTextDisplay = new UITextMeshProField();
                }
                else
                {
                    throw new InvalidOperationException("Dialog line display already set");
                }

                _dialogLineTextDisplay.value = value;
            }
        }
        
        /// <summary>
        /// The getter returns null when the field itself is missing, so callers can test for an
        /// absent icon.
        /// </summary>
        public IUIImage skipLineIconDisplay
        {
            get => _skipLineIconDisplay?.value;
            set
            {
                if (_skipLineIconDisplay == null)
                {
                    _skipLineIconDisplay = new UIImageField();
                }
                else
                {
                    throw new InvalidOperationException("Skip icon display already set");
                }

                _skipLineIconDisplay.value = value;
            }
        }

        /// <summary>
        /// Like the icon, this can be set once, and the getter yields null until a field exists.
        /// </summary>
        public IClickableArea skipLineClickableArea
        {
            get => _skipLineClickableArea?.value;
            set
            {
                if (_skipLineClickableArea == null)
                {
                    _skipLineClickableArea = new ClickableAreaField();
                }
                else
                {
                    throw new InvalidOperationException("Clickable area already set");
                }

                _skipLineClickableArea.value = value;
            }
        }

        /// <summary>
        /// The left and right speakers are held in separate fields of the same type, and each
        /// follows the set-once rule on its own.
        /// </summary>
        public IDialogPanelCollocutorView leftCollocutorView
        {
            get => _leftCollocutorView?.value;
            set
            {
                if (_leftCollocutorView == null)
                {
                    _leftCollocutorView = new DialogPanelCollocutorViewField();
                }
                else
                {
                    throw new InvalidOperationException("Left collocutor already set");
                }

                _leftCollocutorView.value = value;
            }
        }

        public IDialogPanelCollocutorView rightCollocutorView
        {
            get => _rightCollocutorView?.value;
            set
            {
                if (_rightCollocutorView == null)
                {
                    _rightCollocutorView = new DialogPanelCollocutorViewField();
                }
                else
                {
                    throw new InvalidOperationException("Right collocutor already set");
                }

                _rightCollocutorView.value = value;
            }
        }

        /// <summary>
        /// dialogLineTextDisplay must be assigned first, because the text is written without a null
        /// check.
        /// </summary>
        public void SetDialogLine(string value)
        {
            dialogLineTextDisplay.text = value;
        }

        /// <summary>
        /// Includes the Unity object name so that instances can be told apart.
        /// </summary>
        public override String ToString() => $"{nameof(DialogPanelView)}{{name={name}}}";

        /// <summary>
        /// The speaker views are released first, then the skip icon and area, and the line text
        /// last. Each field is set to null, so the getters return null afterwards.
        /// </summary>
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _leftCollocutorView?.Dispose();
            _leftCollocutorView = null;

            _rightCollocutorView?.Dispose();
            _rightCollocutorView = null;

            _skipLineIconDisplay?.Dispose();
            _skipLineIconDisplay = null;
            
            _skipLineClickableArea?.Dispose();
            _skipLineClickableArea = null;

            _dialogLineTextDisplay?.Dispose();
            _dialogLineTextDisplay = null;
        }

        #endregion
    }

    /// <summary>
    /// Поле компонента представления боковой панели диалога.
    /// </summary>
    [Serializable]
    public class DialogPanelViewField : SerializableField<DialogPanelView, IDialogPanelView>
    {
    }
}
