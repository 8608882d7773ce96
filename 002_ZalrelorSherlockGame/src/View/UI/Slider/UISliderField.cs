/*
 * Serializable holder that references a UISlider component and exposes it as IUISlider.
 */
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Slider
{
    [Serializable]
    public class UISliderField : Zalrelor.Sherlock.Game.Component.SerializableField<UISlider, IUISlider>
    {
    }
}
