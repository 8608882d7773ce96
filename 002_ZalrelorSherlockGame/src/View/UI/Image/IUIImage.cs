/*
 * Read-write appearance settings for a UI image: tint, sprite, material, fill amount and resizing
 * to the texture's native size.
 */
using Zalrelor.Sherlock.Game.View.Component.Data;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Image
{
    public interface IUIImage : IUIComponent, IImage
    {
        Color color { set; get; }
        /// <summary>
        /// Declared with new, so it hides the sprite member inherited from IImage.
        /// </summary>
        new Sprite sprite { set; get; }
        Material material { set; get; }
        
        /// <summary>
        /// Устанавливает оригинальный размер соответствующий ссылаемой текстуре.
        /// </summary>
        void SetNativeSize();

        float fillAmount { set; get; }
    }
}
