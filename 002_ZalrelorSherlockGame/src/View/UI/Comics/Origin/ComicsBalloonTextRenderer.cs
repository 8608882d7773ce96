/*
 * Renders one comics balloon. When its data changes, it places and sizes its RectTransform over
 * the page sprite, using the balloon's rect as fractions of the sprite's pixel size, then shows
 * the balloon's localized text. Layout is skipped when the parent page's sprite is not available,
 * but the text is still set.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Entity;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.Origin
{
    [RequireComponent(typeof(RectTransform))]
    public class ComicsBalloonTextRenderer : DataRenderer<IComicsBalloon>, IComicsBalloonTextRenderer
    {
        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        private UITextMeshProField _textDisplay;

        public override string ToString()
        {
            return nameof(ComicsBalloonTextRenderer) + "{}";
        }

        protected override void OnDataChanged(string propertyName = null)
        {
            // Null data leaves the previous position and text as they were.
            IComicsBalloon data = this._data;
            if (data != null)
            {
                // Конфигурация позиций и размеров
                ISprite sprite = data.parent?.imageRes?.data;
                RectTransform rectTransform = this.transform as RectTransform;
                if (sprite != null && rectTransform != null)
                {
                    float width = sprite.rect.width;
                    float height = sprite.rect.height;

                    Rect rect = data.rect;
                    // Example: an 800x600 sprite and rect (0.25, 0.1, 0.5, 0.2) give
                    // anchoredPosition (200, -60) and sizeDelta (400, 120). The y value is negated
                    // so that a larger rect.y moves the balloon down.
                    rectTransform.anchoredPosition = new Vector2(width * rect.x, -height * rect.y);
                    rectTransform.sizeDelta = new Vector2(width * rect.width, height * rect.height);
                }

                // Конфигурация текста
                IUITextMeshPro text = this._textDisplay?.value;
                if (text != null)
                {
                    text.text = data.localizedText;
                }
            }
        }

        protected override void DoManagedDispose()
        {
            // Base disposal runs first, then the required text field wrapper is disposed and
            // dropped.
            base.DoManagedDispose();

            this._textDisplay?.Dispose();
            this._textDisplay = null;
        }
    }

    [System.Serializable]
    public class ComicsBalloonTextRendererField : SerializableField<ComicsBalloonTextRenderer, IComicsBalloonTextRenderer>
    {
    }
}
