/*
 * Keeps a LayoutElement's minimum width at least as wide as a set of tracked RectTransforms. On
 * every LateUpdate while the component is active and enabled, including in the editor, the minimum
 * width becomes the largest of the configured target width and the widths of those tracked
 * transforms that are active in the hierarchy. The layout element and the transform list can each
 * be assigned once through their setters.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.View;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.Component.Layout
{
    [RequireComponent(typeof(LayoutElement))]
    [ExecuteInEditMode]
    public class MinSizeLayoutLimiter : EntityBehaviour, IMinSizeLayoutLimiter
    {
        [FormerlySerializedAs("targetMinWidth")] [SerializeField]
        public float _targetMinWidth = 0;

        [SerializeField] [CanBeNull] private LayoutElement _layoutElement;

        [SerializeField] [CanBeNull] private List<RectTransform> _transforms;

        [CanBeNull]
        public LayoutElement layoutElement
        {
            get => _layoutElement;
            set
            {
                // Once a layout element is set, assigning again throws, even when the new value is
                // null.
                if (_layoutElement != null)
                    throw new ArgumentException("Attempts to set layout element, even if already set", nameof(value));
                _layoutElement = value;
            }
        }

        [CanBeNull]
        public List<RectTransform> transforms
        {
            get => _transforms;
            set
            {
                if (_transforms != null) throw new ArgumentException("Attempts to set transforms, even if already set", nameof(value));
                _transforms = value;
            }
        }

        public void LateUpdate()
        {
            if (isActiveAndEnabled)
            {
                ValidateSize();
            }
        }

        private void ValidateSize()
        {
            if (_layoutElement != null)
            {
                var minWidth = _targetMinWidth;
                // With a null or empty list, the minimum width falls back to the target value
                // alone.
                if (_transforms?.Count > 0)
                {
                    var size = _transforms.Count;
                    for (var i = 0; i < size; i++)
                    {
                        var rectTransform = _transforms[i];
                        // Inactive or null transforms are ignored; for example, with a target of
                        // 100 and active widths of 80 and 150 plus an inactive one of 300, the
                        // result is 150.
                        if (rectTransform != null && rectTransform.gameObject.activeInHierarchy)
                            minWidth = Math.Max(rectTransform.rect.width, minWidth);
                    }
                }

                // The value is written every frame, so manual edits to minWidth are overwritten
                // while the limiter is active.
                _layoutElement.minWidth = minWidth;
            }
        }
    }
}
