/*
 * Serializable field holding a UIImage, exposed as IUIImage.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Image
{
	[Serializable]
	public class UIImageField : SerializableField<UIImage, IUIImage> { }
}
