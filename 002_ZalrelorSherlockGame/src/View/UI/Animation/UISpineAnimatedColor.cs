/*
 * Holds a tint color for a Spine SkeletonGraphic and falls back to a stored value when no graphic
 * is assigned. The setter writes both the stored value and the graphic's color, and the getter
 * prefers the graphic, so a color set before the graphic exists is read back from _color.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
    public class UISpineAnimatedColor : UIComponent, IUISpineAnimatedColor
    {
        public Color color
        {
            get => _skeletonGraphic != null ? _skeletonGraphic.color : _color;
            set
            {
                _color = value;
                
                if (_skeletonGraphic != null)
                    _skeletonGraphic.color = value;
            }
        }

        [SerializeField] private SkeletonGraphic _skeletonGraphic;

        /// <summary>
        /// Defaults to white; it is returned only while no graphic is assigned.
        /// </summary>
        private Color _color = Color.white;
        
        /// <summary>
        /// Only the graphic reference is dropped; the stored color remains.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _skeletonGraphic = null;
        }
    }

    [Serializable]
    public class UISpineAnimatedColorField : SerializableField<UISpineAnimatedColor, IUISpineAnimatedColor>
    {
    }
}
