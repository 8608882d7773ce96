/*
 * Extends Unity's UI Slider so that it can be driven through IUISlider. Enabling, activation,
 * world position and per-axis scale map onto the component, its GameObject and its Transform. The
 * min and max limits are exposed only through explicit interface members, which forward to the
 * Slider's own minValue and maxValue.
 */
using Zalrelor.Sherlock.Game.View;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Slider
{
    public class UISlider : UnityEngine.UI.Slider, IUISlider
    {
        /// <summary>
        /// Toggles only this component, while the GameObject and its children stay active, unlike
        /// SetActive.
        /// </summary>
        public bool isEnabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public bool isActiveInHierarchy
        {
            // True only when this object and every parent are active; isSelfActive reads the
            // object's own flag regardless of parents.
            get { return this.gameObject.activeInHierarchy; }
        }

        public bool isSelfActive
        {
            get { return this.gameObject.activeSelf; }
        }

        public Vector3 position
        {
            get
            {
                return this.transform.position;
            }
            set
            {
                this.transform.position = value;
            }
        }

        public float scaleX
        {
            get
            {
                return this.transform.localScale.x;
            }
            set
            {
                // localScale returns a copy, so the changed copy must be written back; for
                // example, a scale of (1,2,1) set to scaleX 3 becomes (3,2,1).
                var t = this.transform;
                var scale = t.localScale;
                scale.x = value;
                t.localScale = scale;
            }
        }

        public float scaleY
        {
            get
            {
                return this.transform.localScale.y;
            }
            set
            {
                var t = this.transform;
                var scale = t.localScale;
                scale.y = value;
                t.localScale = scale;
            }
        }

        #region IUISlider
        float IUISlider.minValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        float IUISlider.maxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }
        #endregion

        #region IBehaviour
        string IBehaviour.name { get { return this.name; } set { this.name = value; } }
        #endregion

        public void SetActive(bool isActive)
        {
            this.gameObject.SetActive(isActive);
        }
    }
}
