/*
 * Draws the timer marker's progress by moving and resizing a fill sprite between a serialized
 * empty pose and a full pose as the progress value changes.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.ProgressBar;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker
{
    /// <summary>
    /// Представление прогресса маркера таймера на локации.
    /// </summary>
    public class UILocationTimerMarkerProgressBar : UIProgress, IUIProgressBar
    {
        /// <summary>
        /// Позиция в пустом состоянии.
        /// </summary>
        [SerializeField]
        private Vector3 _emptyPosition;

        /// <summary>
        /// Позиция в заполненном состоянии.
        /// </summary>
        [SerializeField]
        private Vector3 _fullPosition;

        /// <summary>
        /// Размер в пустом состоянии.
        /// </summary>
        [SerializeField]
        private Vector2 _emptySize;

        /// <summary>
        /// Размер в заполненном состоянии. 
        /// </summary>
        [SerializeField]
        private Vector2 _fullSize;
        
        /// <summary>
        /// Компонент заполнения.
        /// </summary>
        [SerializeField]
        private UILocationTimerMarkerFillProgressField _fill;

        #region - Public -

        public override String ToString() => $"{nameof(UILocationTimerMarkerProgressBar)}{{progress={progress}}}";

        #endregion

        #region - Protected -

        /// <summary>
        /// Position and size are interpolated linearly by the same value. With an empty position of
        /// (0,0,0), a full position of (10,0,0) and a value of 0.25, the fill sits at (2.5,0,0).
        /// The value is used as given, so it should be in the range 0..1.
        /// </summary>
        protected override void ProgressDidChange(float value)
        {
            var pos = _fill?.value;

            if (pos != null)
            {
                pos.position = _emptyPosition + (_fullPosition - _emptyPosition) * value;
                pos.size = _emptySize + (_fullSize - _emptySize) * value;
            }
        }

        /// <summary>
        /// Only the fill field is disposed; the serialized poses need no cleanup.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _fill?.Dispose();
            _fill = null;
        }

        #endregion
    }

    [Serializable]
    public class UILocationTimerMarkerProgressBarField : SerializableField<UILocationTimerMarkerProgressBar,
        IUIProgressBar>
    {
    }
}
