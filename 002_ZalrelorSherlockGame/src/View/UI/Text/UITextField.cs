/*
 * Holds a UIText as IUIText. It is marked obsolete as an error, so any use fails compilation.
 */
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [Serializable]
    [Obsolete("Use UITextMeshProField", true)]
    public class UITextField : Zalrelor.Sherlock.Game.Component.SerializableField<UIText, IUIText>
    {
    }
}
