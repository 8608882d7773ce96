using System;

namespace Zalrelor.Sherlock.Game.View.UI.Slider
{
    [Serializable]
    public class UISliderField : Component.SerializableField<UISlider, IUISlider>
    {
    }
}
