/*
 * Hint card announcing a new mission: Setup writes the mission's localized title and icon into the
 * display parts, and clickTrigger exposes the clickable area so callers can react to taps. The
 * display parts come from serialized fields or can be assigned once from code. The position
 * property moves the card through its RectTransform anchored position, and alpha fades it through
 * a CanvasGroup. Disposal clears the icon resource and releases the held fields.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Hint.Mission
{
    [RequireComponent(typeof(CanvasGroup))]
    public class UINewMissionHint : UIHint, IUINewMissionHint
    {
        [SerializeField]
        private UIImageField _iconDisplay;
        
        [SerializeField]
        private UITextMeshProField _titleDisplay;
        
        [SerializeField]
        private ClickableAreaField _clickableArea;

        [SerializeField]
        private CanvasGroup _canvasGroup = null;

        private RectTransform _rectTransform;

        private float _alpha;

        public IUIImage iconDisplay
        {
            get
            {
                return _iconDisplay?.value;
            }
            set
            {
                // Assignment works only while no field exists: a new field is created and filled.
                // Any second assignment, or one over a serialized field, throws
                // InvalidOperationException. The title and clickable area setters follow the same
                // rule.
                if (_iconDisplay == null)
                {
                    _iconDisplay = new UIImageField();
                }
                else
                {
                    throw new InvalidOperationException("Icon display already set");
                }

                _iconDisplay.value = value;
            }
        }
        
        public IUITextMeshPro titleDisplay
        {
            get
            {
                return _titleDisplay?.value;
            }
            set
            {
                if (_titleDisplay == null)
                {
                    _titleDisplay = new UITextMeshProField();
                }
                else
                {
                    throw new InvalidOperationException("Title display already set");
                }

                _titleDisplay.value = value;
            }
        }
        
        public IClickableArea clickableArea
        {
            get
            {
                return _clickableArea?.value;
            }
            set
            {
                if (_clickableArea == null)
                {
                    _clickableArea = new ClickableAreaField();
                }
                else
                {
                    throw new InvalidOperationException("Clickable area already set");
                }

                _clickableArea.value = value;
            }
        }

        public ITrigger clickTrigger
        {
            // Returns the clickable area itself as the trigger, or null when none is set.
            get { return clickableArea; }
        }

        public override Vector3 position
        {
            get
            {
                // The transform is cast to RectTransform and cached on first use, and the cast
                // throws if it is not one. Because anchoredPosition is a Vector2, the getter
                // returns z as 0 and the setter ignores z.
                if (_rectTransform == null)
                {
                    _rectTransform = (RectTransform)transform;
                }

                return _rectTransform.anchoredPosition;
            }
            set
            {
                if (_rectTransform == null)
                {
                    _rectTransform = (RectTransform)transform;
                }

                _rectTransform.anchoredPosition = value;
            }
        }
        
        public float alpha
        {
            get
            {
                if (this.CheckRequiredComponent(ref _canvasGroup))
                {
                    return _canvasGroup.alpha;
                }

                return _alpha;
            }
            set
            {
                // The value is stored even when no CanvasGroup is found, so the getter still
                // returns the last value set. For example, setting 0.5 without a group reads back
                // 0.5.
                _alpha = value;
                
                if (this.CheckRequiredComponent(ref _canvasGroup))
                {
                    _canvasGroup.alpha = value;
                }
            }
        }

        public void Setup(IMission mission)
        {
            if (mission == null) throw new ArgumentNullException(nameof(mission));

            // titleDisplay must be set before Setup is called; the icon is optional and is skipped
            // when absent.
            titleDisplay.text = mission.localizedTitle;

            if (iconDisplay != null)
            {
                iconDisplay.resource = mission.iconRes;
            }
        }
        
        public override string ToString()
        {
            return $"{nameof(UINewMissionHint)}{{name={name}}}";
        }

        protected override void DoManagedDispose()
        {
            // The icon resource is cleared through the field's value before the field itself is
            // disposed and dropped.
            if (iconDisplay != null)
            {
                iconDisplay.resource = null;
            }

            _iconDisplay?.Dispose();
            _iconDisplay = null;
            
            _titleDisplay?.Dispose();
            _titleDisplay = null;
            
            _clickableArea?.Dispose();
            _clickableArea = null;

            _rectTransform = null;
        }
    }
}
