/*
 * Localized text that looks up its key as a string through the localization manager and writes it
 * to a TextMeshPro display. When no display is assigned, it searches this object, then its
 * children, and caches the first match in the field wrapper.
 */
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Component.Localization
{
    public class UILocalizationText : UILocalization
    {
        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private UITextMeshProField _textMeshProDisplay;

        public IUIText textDisplay => this._textMeshProDisplay?.value;

        protected override void DoTranslate(ILocalizationManager manager)
        {
            string key = this.currentKey;
            if (this.textDisplay == null)
            {
                this.FindTextComponent();
            }

            IUIText textDisplay = this.textDisplay;
            if (textDisplay != null)
            {
                string value = manager.GetString(key);
                // Writes only when the string differs, so repeated translations of an unchanged
                // key leave the text untouched.
                if (textDisplay.text != value)
                {
                    textDisplay.text = value;
                }
            }
            else
            {
                // Without any text component, this warning repeats on every translation, because
                // the search is retried each time.
                ULog.Warn($"Text component not found.");
            }
        }

        protected override void DoManagedDispose()
        {
            this._textMeshProDisplay?.Dispose();
            this._textMeshProDisplay = null;
        }

        private void FindTextComponent()
        {
            IUITextMeshPro text = this.GetComponent<IUITextMeshPro>();
            if (text == null)
            {
                // Children are searched only when the object itself has no text component.
                text = this.GetComponentInChildren<IUITextMeshPro>();
            }

            if (text != null)
            {
                if (this._textMeshProDisplay == null)
                {
                    this._textMeshProDisplay = new UITextMeshProField();
                }

                this._textMeshProDisplay.value = text;
            }
        }
    }
}
