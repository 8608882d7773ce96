/*
 * Serializable field holding a UITextInput as IUITextInput; the field type itself carries the
 * Obsolete attribute.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Input
{
	[Serializable]
	[Obsolete(nameof(UITextInput) + " is obsolete.")]
	public class UITextInputField : SerializableField<UITextInput, IUITextInput>
	{
	}
}
