/*
 * Adapts a RectTransform and an optional CanvasGroup to ITransformComponent, so tweens such as the
 * settings panel animations can drive anchored position, scale, sizeDelta, z rotation and alpha.
 * The RectTransform is cached on first use. Without a CanvasGroup, alpha logs an error on every
 * access and falls back to a stored value with no visible effect.
 */
using System;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
    [RequireComponent(typeof(RectTransform))]
    public class UITransformComponent : UIComponent, ITransformComponent
    {
        /// <summary>
        /// Works in anchored coordinates relative to the anchors; worldPosition handles world
        /// space.
        /// </summary>
        public override Vector3 position
        {
            get
            {
                CheckTransform();
                return _transform.anchoredPosition;
            }
            set
            {
                CheckTransform();
                _transform.anchoredPosition = value;
            }
        }

        public float alpha
        {
            get
            {
                CheckCanvasGroup();
                // With a CanvasGroup its live alpha is returned; otherwise it returns the last
                // value set, or 0 if none was set.
                return _canvasGroup != null ? _canvasGroup.alpha : _alpha;
            }
            set
            {
                CheckCanvasGroup();
                _alpha = value;

                if (_canvasGroup != null)
                    _canvasGroup.alpha = value;
            }
        }


        public Vector3 scale
        {
            get
            {
                CheckTransform();
                return _transform.localScale;
            }
            set
            {
                CheckTransform();
                _transform.localScale = value;
            }
        }

        /// <summary>
        /// Maps to sizeDelta, so with stretched anchors this is the difference from the anchor
        /// rectangle rather than the absolute size.
        /// </summary>
        public Vector3 size
        {
            get
            {
                CheckTransform();
                return _transform.sizeDelta;
            }
            set
            {
                CheckTransform();
                _transform.sizeDelta = value;
            }
        }

        /// <summary>
        /// Only the z Euler angle changes, and x and y are kept; Unity normalizes the reading, so
        /// setting -30 reads back as 330.
        /// </summary>
        public float rotationAngle
        {
            get
            {
                CheckTransform();
                return _transform.rotation.eulerAngles.z;
            }
            set
            {
                CheckTransform();
                Vector3 angles = _transform.rotation.eulerAngles;
                angles.z = value;
                _transform.rotation = Quaternion.Euler(angles);
            }
        }

        /// <summary>
        /// The getter maps the local origin, the pivot, to world space; the setter converts a world
        /// point into the parent's space and needs a parent transform.
        /// </summary>
        public Vector3 worldPosition
        {
            get => transform.TransformPoint(Vector2.zero);
            set
            {
                var transform1 = transform;
                transform1.localPosition = transform1.parent.InverseTransformPoint(value);
            }
        }

        [SerializeField] private CanvasGroup _canvasGroup;
        private RectTransform _transform;
        private float _alpha;

        public Vector3 PointToWorldSpace(Vector3 point)
        {
            return this.GetUIPointToWorldSpace(point);
        }

        protected override void DoManagedDispose()
        {
            _transform = null;
            _canvasGroup = null;
        }

        private void CheckTransform()
        {
            // The cast holds because RequireComponent guarantees a RectTransform on this object.
            if (_transform == null)
                _transform = (RectTransform) transform;
        }

        private void CheckCanvasGroup()
        {
            // Only logs and does not throw, so alpha calls still go on using the stored _alpha.
            if (_canvasGroup == null)
                ULog.Error("UITransformComponent add canvas group for support alpha!");
        }
    }

    [Serializable]
    public class UITransformComponentField : Zalrelor.Sherlock.Game.Component.SerializableField<UITransformComponent, ITransformComponent>
    {
    }
}
