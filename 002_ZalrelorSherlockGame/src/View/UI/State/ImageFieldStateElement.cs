/*
 * State element that puts the sprite configured for the applied state into a UIImage. It can also
 * resize the image to the sprite's native size.
 */
using Zalrelor.Sherlock.Game.View.UI.Image;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.State
{
	/// <summary>
	/// Элемент состояния, которые заменяет значение поля sprite в UIImage.
	/// </summary>
	[RequireComponent(typeof(UIImage))] // Только для этого компонента
    public class ImageFieldStateElement : ComponentFieldStateElement<Sprite>
    {
		#region Private fields

		[SerializeField] private UIImageField _image;
		[SerializeField] private bool _resize;

		#endregion

		#region Private methods

		/// <inheritdoc cref="ComponentFieldStateElement{TFieldType}.SetFieldValue"/>>
		protected override void SetFieldValue([CanBeNull] Sprite value)
		{
			// Does nothing when the image field or its component is missing. A null sprite is
			// still assigned.
			if (_image?.value != null)
			{
				_image.value.sprite = value;
				if (_resize)
				{
					_image.value.SetNativeSize();
				}
			}
		}

        /// <summary>
        /// Disposes and drops the image field before the base class clears the per-state sprite
        /// array.
        /// </summary>
        protected override void DoManagedDispose()
        {
	        _image?.Dispose();
	        _image = null;
	        base.DoManagedDispose();
        }

        #endregion
	}
}
