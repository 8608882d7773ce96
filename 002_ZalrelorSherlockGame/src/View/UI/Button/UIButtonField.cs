/*
 * Inspector-serializable slot holding a UIButton and exposing it as IUIButton.
 */
using Zalrelor.Sherlock.Game.Component;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{

    [System.Serializable]
    public class UIButtonField : SerializableField<UIButton, IUIButton>
    {
    }

}
