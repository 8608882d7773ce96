/*
 * Shows one tutorial step over the UI, and Setup rewrites every part of it on each call so that
 * nothing carries over from the previous step. The cover is bound to the UI camera and cut with
 * the step's holes. The hint panel is shown and pinned inside its placement area by PlaceHint, and
 * the arrow is moved and turned. The skip button, the skip icon and the state switch all follow
 * one canSkip flag. Any serialized part may be missing and is then skipped through
 * null-conditional access, which also turns calls after disposal into no-ops for the nulled parts.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Tutorial
{
    /// <summary>
    /// One tutorial step: the cover with holes over the highlighted elements, the hint text placed
    /// in its area, the arrow and, when the step can be skipped, the skip button.
    /// </summary>
    public class UITutorialWindow : UIWindow<object>, IUITutorialWindow
    {
        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private FillCoverField _coverDisplay;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIComponentViewField _hintDisplay;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UITextMeshProField _hintTextDisplay;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIComponentViewField _arrowDisplay;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIButtonField _skipButton;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UIComponentViewField _skipIcon;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private TutorialWindowStateBehaviourField _stateBehaviour;

        public override SherlockWindow window => SherlockWindow.Tutorial;

        public ITrigger skipTrigger => _skipButton?.value;

        public IUIComponentView skipIcon => _skipIcon?.value;

        /// <summary>
        /// The holes and the areas are in world space, as the step builder takes them from the UI.
        /// No text hides the hint, the None direction hides the arrow.
        /// </summary>
        public void Setup(string localizedText, TutorialHintPositionData hintPosition, Vector2 arrowPosition,
            Direction2D45 arrowDirection, ICameraDisplay uiCamera, FillCoverHole[] holes = null, bool canSkip = true)
        {
            // Checked first, so a missing camera throws before any part of the window has changed.
            if (uiCamera == null)
                throw new ArgumentNullException(nameof(uiCamera));

            var cover = _coverDisplay?.value;
            if (cover != null)
            {
                cover.Setup(uiCamera);
                // The previous step's holes are removed before the new ones are added; with null
                // holes the cover ends up with no holes at all.
                cover.Clear();
                if (holes != null)
                {
                    for (int i = 0, count = holes.Length; i < count; ++i)
                        cover.AddHole(holes[i].rect, holes[i].isBlockRaycasts, holes[i].cornerRadius);
                }
            }

            var hint = _hintDisplay?.value;
            if (hint != null)
            {
                // A null text hides the hint panel and skips placement, so hintPosition is then
                // ignored.
                hint.SetActive(localizedText != null);
                if (localizedText != null)
                    PlaceHint(hint, hintPosition);
            }

            // Null becomes an empty string, so the text component never keeps the previous step's
            // hint.
            _hintTextDisplay?.value?.Apply(it => it.text = localizedText ?? string.Empty);

            var arrow = _arrowDisplay?.value;
            if (arrow != null)
            {
                // For None the arrow is hidden, but its position and rotation below are still
                // written.
                arrow.SetActive(arrowDirection != Direction2D45.None);
                arrow.position = arrowPosition;
                arrow.rotation = Quaternion.Euler(0, 0, arrowDirection.GetAngleDegrees());
            }

            // The button, the icon and the state switch take the same flag, so they always agree
            // after Setup.
            _skipButton?.value?.SetActive(canSkip);
            skipIcon?.SetActive(canSkip);
            _stateBehaviour?.value?.SetState(canSkip ? TutorialWindowState.CanSkip : TutorialWindowState.CanNotSkip);
        }

        public override string ToString() => $"{nameof(UITutorialWindow)}{{name={name}}}";

        protected override void DoClearOnClosed()
        {
            // Only the holes are dropped on close; the hint, arrow and skip parts keep their state
            // until the next Setup.
            _coverDisplay?.value?.Clear();
        }

        protected override void DoManagedDispose()
        {
            // Each part is disposed and its field nulled, so later Setup and property calls find
            // null and skip that part.
            _coverDisplay?.Dispose();
            _coverDisplay = null;

            _hintDisplay?.Dispose();
            _hintDisplay = null;

            _hintTextDisplay?.Dispose();
            _hintTextDisplay = null;

            _arrowDisplay?.Dispose();
            _arrowDisplay = null;

            _skipButton?.Dispose();
            _skipButton = null;

            _skipIcon?.Dispose();
            _skipIcon = null;

            _stateBehaviour?.Dispose();
            _stateBehaviour = null;
        }

        /// <summary>
        /// Puts the hint against the aligned side of its area: e.g. Left and Top put its top left
        /// corner at the top left corner of the area; Center and Middle centre it.
        /// </summary>
        private static void PlaceHint(IUIComponentView hint, TutorialHintPositionData hintPosition)
        {
            var area = hintPosition.placementArea;
            // Left and Bottom give 0, Right and Top give 1, and any other alignment gives 0.5 on
            // that axis.
            var pivot = new Vector2(
                hintPosition.horizontalAlign == HorizontalAlign.Left ? 0f :
                hintPosition.horizontalAlign == HorizontalAlign.Right ? 1f : 0.5f,
                hintPosition.verticalAlign == VerticalAlign.Bottom ? 0f :
                hintPosition.verticalAlign == VerticalAlign.Top ? 1f : 0.5f);

            // The pivot is set only when the hint is a Component with a RectTransform; the
            // position below uses the computed pivot either way.
            if ((hint as UnityEngine.Component)?.transform is RectTransform rectTransform)
                rectTransform.pivot = pivot;

            // For an area at (100, 50) sized 200 by 80, Right and Bottom give pivot (1, 0) and
            // position (300, 50), the area's bottom right corner; the hint's z is kept.
            hint.position = new Vector3(area.x + area.width * pivot.x, area.y + area.height * pivot.y, hint.position.z);
        }
    }
}
