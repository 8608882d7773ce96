using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Slider;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.ProgressBar
{
    /// <summary>
    /// The slider is found on the same object when the field is empty, hence the required
    /// component.
    /// </summary>
    [RequireComponent(typeof(UISlider))]
    public class UIProgressBar : UIProgress, IUIProgressBar
    {
        [SerializeField]
        [DisposeMode(DisposeModeType.Required)]
        private UISliderField _sliderDisplay;

        [NotNull]
        private IUISlider sliderDisplay
            => this.AutoSetField<UISlider, IUISlider>(this.InitField(ref _sliderDisplay));

        /// <summary>
        /// The slider works in percent, so a progress of 0.35 is shown as 35.
        /// </summary>
        protected override void ProgressDidChange(float value)
        {
            sliderDisplay.value = value * 100f;
        }

        protected override void DoManagedDispose()
        {
            _sliderDisplay?.Dispose();
            _sliderDisplay = null;
        }
    }
    
    [Serializable]
    public class UIProgressBarField : SerializableField<UIProgressBar, IUIProgressBar>
    {
    }
}
