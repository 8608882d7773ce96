/*
 * Localized image that resolves its key to a sprite resource from a named sheet and directory
 * through the localization manager, and assigns it to an image display. If no display is wired up,
 * it uses an IUIImage on the same object or adds a UIImage component.
 */
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Component.Localization
{
    public class UILocalizationImage : UILocalization, IUILocalizationImage
    {
        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private UIImageField _imageDisplay;

        [SerializeField]
        private string _sheetDirPath;

        [SerializeField]
        private string _sheetName;

        public IUIImage imageDisplay => this._imageDisplay?.value;

        public void SetSheet(string sheetName, string dirPath)
        {
            // Only stores the sheet; the current image is not refreshed until Translate runs
            // again.
            this._sheetName = sheetName;
            this._sheetDirPath = dirPath;
        }

        protected override void DoTranslate(ILocalizationManager manager)
        {
            string key = this.currentKey;
            // A missing sheet name makes translation a silent no-op.
            if (string.IsNullOrEmpty(this._sheetName)
                || string.IsNullOrEmpty(key))
            {
                return;
            }

            if (this.imageDisplay == null)
            {
                this.FindComponent();
            }

            // A null directory path is passed as an empty string.
            this.imageDisplay.resource = manager.GetSpriteResource(key, this._sheetName, this._sheetDirPath ?? string.Empty);
        }

        protected override void DoManagedDispose()
        {
            this._imageDisplay?.Dispose();
            this._imageDisplay = null;
        }

        private void FindComponent()
        {
            IUIImage imageDisplay = this.GetComponent<IUIImage>();
            if (imageDisplay == null)
            {
                // Adds a UIImage so the lookup always yields a display, which DoTranslate relies
                // on.
                imageDisplay = this.gameObject.AddComponent<UIImage>();
            }

            if (this._imageDisplay == null)
            {
                this._imageDisplay = new UIImageField();
            }
            
            this._imageDisplay.value = imageDisplay;
        }
    }
}
