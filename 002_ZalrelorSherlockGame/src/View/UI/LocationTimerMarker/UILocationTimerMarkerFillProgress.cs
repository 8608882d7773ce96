/*
 * Moves and resizes the sprite used as the fill of the timer marker's progress bar, working in its
 * parent's local space.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker
{
    public class UILocationTimerMarkerFillProgress : UIComponent, IUILocationTimerMarkerFillProgress
    {
        #region - Public -

        /// <summary>
        /// Рендер.
        /// </summary>
        [SerializeField]
        private SpriteRenderer _renderer;

        public override Vector3 position
        {
            get => transform.localPosition;
            set
            {
                transform.localPosition = value;
            }
        }

        public Vector3 size
        {
            // The renderer's 2D size is returned with z set to 0, and a zero vector is returned
            // when no renderer is assigned.
            get => _renderer != null ? _renderer.size : Vector2.zero;
            set
            {
                if (_renderer != null)
                {
                    // The z component of the given vector is dropped. Without a renderer the value
                    // is ignored.
                    _renderer.size = value;
                }
            }
        }

        protected override void DoManagedDispose()
        {
            // Only the renderer reference is dropped; the sprite itself is not destroyed here.
            _renderer = null;
        }

        #endregion
    }

    /// <summary>
    /// Поле.
    /// </summary>
    [Serializable]
    public class UILocationTimerMarkerFillProgressField : SerializableField<UILocationTimerMarkerFillProgress, IUILocationTimerMarkerFillProgress>
    {
    }
}
