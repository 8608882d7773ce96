using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.ProgressBar
{
    /// <summary>
    /// Base for progress views; progress is a fraction in [0, 1].
    /// </summary>
    public abstract class UIProgress : UIComponent, IUIProgress
    {
        private const float MIN_PROGRESS = 0f;
        private const float MAX_PROGRESS = 1f;
        
        private float _progress;

        protected abstract void ProgressDidChange(float value);

        #region IProgress implementation
        public float progress
        {
            get => _progress;
            set
            {
                if (value < MIN_PROGRESS || value > MAX_PROGRESS)
                {
                    // Values outside the range throw instead of being clamped.
                    throw new ArgumentOutOfRangeException(nameof(value), value, $"Progress must me in range [{MIN_PROGRESS}, {MAX_PROGRESS}]");
                }
                
                // Кажется, Slider её либо 100%, либо 95%, нет промежуточных значений.
                // Поэтому без этого процесс загрузки мигает то 100%, то 95%.
                if (Math.Abs(_progress - value) > 0.00001)
                {
                    _progress = value;
                    ProgressDidChange(_progress);
                }
            }
        }
        #endregion


        public override string ToString()
            => $"{nameof(UIProgress)}{{progress={progress}}}";

        public void Show() => SetActive(true);
        public void Hide() => SetActive(false);

        /// <summary>
        /// Pushes the stored value to the display once on start, since a value set before then may
        /// not have been shown yet.
        /// </summary>
        protected virtual void Start() => ProgressDidChange(_progress);

        protected override void WillDispose()
        {
            base.WillDispose();
            // Resets to zero so a reused instance starts empty.
            _progress = 0;
        }
    }
    
    [Serializable]
    public class UIProgressField : SerializableField<UIProgress, IUIProgress>
    {
    }
}
