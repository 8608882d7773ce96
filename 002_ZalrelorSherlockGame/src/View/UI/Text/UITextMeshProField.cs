using System;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [Serializable]
    public class UITextMeshProField : Component.SerializableField<UITextMeshPro, IUITextMeshPro>
    {
    }
}
