/*
 * Serializable field holding a UITextMeshProInput, exposed through the shared IUITextInput
 * interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Input
{
	[Serializable]
	public class UITextMeshProInputField : SerializableField<UITextMeshProInput, IUITextInput>
	{
	}
}
