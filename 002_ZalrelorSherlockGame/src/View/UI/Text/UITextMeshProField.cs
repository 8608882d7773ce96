/*
 * Serializable holder of a UITextMeshPro component exposed through IUITextMeshPro.
 */
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [Serializable]
    public class UITextMeshProField : Zalrelor.Sherlock.Game.Component.SerializableField<UITextMeshPro, IUITextMeshPro>
    {
    }
}
