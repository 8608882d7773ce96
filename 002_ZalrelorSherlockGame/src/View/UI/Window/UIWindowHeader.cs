/*
 * Shows a window's title and switches the header's look between two serialized setups, each
 * pairing a background sprite with a text colour. Setup always writes the text but changes the
 * look only when a state is passed. The title property reads and writes the text display directly.
 * Every display is optional through null-conditional access.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    /// <summary>
    /// Заголовок окна: текст и фон, цвет и картинка которых задаются состоянием заголовка.
    /// </summary>
    public class UIWindowHeader : UIComponent, IUIWindowHeader
    {
        [SerializeField]
        private UITextMeshProField _titleDisplay;

        [SerializeField]
        private UIImageField _backgroundDisplay;

        [SerializeField]
        private UIWindowHeaderSetup _yellowHeader;

        [SerializeField]
        private UIWindowHeaderSetup _redHeader;

        /// <summary>
        /// Null while no title display is assigned; setting it then does nothing.
        /// </summary>
        public string title
        {
            get => _titleDisplay?.value?.text;
            set
            {
                var titleDisplay = _titleDisplay?.value;
                if (titleDisplay != null)
                    titleDisplay.text = value;
            }
        }

        /// <summary>
        /// Without a state only the text changes and the current look is kept.
        /// </summary>
        public void Setup(string text, UIWindowHeaderState? state = null)
        {
            // Throws before anything is written, so a null text leaves both the title and the look
            // unchanged.
            if (text == null)
                throw new ArgumentNullException(nameof(text));

            title = text;

            if (state.HasValue)
                ApplySetup(state.Value == UIWindowHeaderState.RedHeader ? _redHeader : _yellowHeader);
        }

        public override string ToString() => $"{nameof(UIWindowHeader)}{{name={name}}}";

        protected override void DoManagedDispose()
        {
            // Only the two displays are disposed and nulled; the two header setups are not touched
            // here.
            _titleDisplay?.Dispose();
            _titleDisplay = null;

            _backgroundDisplay?.Dispose();
            _backgroundDisplay = null;
        }

        private void ApplySetup(UIWindowHeaderSetup setup)
        {
            // The sprite and the colour are applied independently, so a header missing one display
            // still gets the other.
            var background = _backgroundDisplay?.value;
            if (background != null)
                background.sprite = setup.background;

            var titleDisplay = _titleDisplay?.value;
            if (titleDisplay != null)
                titleDisplay.color = setup.textColor;
        }
    }

    [Serializable]
    public class UIWindowHeaderField : SerializableField<UIWindowHeader, IUIWindowHeader>
    {
    }
}
