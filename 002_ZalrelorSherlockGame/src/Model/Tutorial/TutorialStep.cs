/*
 * A runtime tutorial step model holding its hint text, hint placement, arrow, cover holes, skip
 * flag and an optional completion trigger. The Rect-based constructor converts rectangles into
 * FillCoverHole values and chains to the main constructor, which stores everything as given. All
 * values are exposed read-only, and disposal drops the reference fields.
 */
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Tutorial {
    public class TutorialStep : Model, ITutorialStep {
        private string                 _localizedText;
        private TutorialHintPositionData _hintPosition;
        private TutorialArrowData        _arrow;
        private FillCoverHole[]          _holes;
        private bool                     _isCanSkip;
        private ITrigger               _completeTrigger;

        /// <summary>
        /// A literal null for holes matches both Rect[] and FillCoverHole[], so callers must cast
        /// it to choose between this constructor and the other one.
        /// </summary>
        public TutorialStep(
            [CanBeNull] string localizedText,
            TutorialHintPositionData  hintPosition,
            TutorialArrowData         arrow,
            [CanBeNull] Rect[]             holes,
            bool                      isCanSkip,
            ITrigger                  completeTrigger = null
        ) : this(localizedText, hintPosition, arrow, RectsToHoles(holes), isCanSkip, completeTrigger) {}

        /// <summary>
        /// Stores the arguments as given, without copying arrays or checking for null; text, holes
        /// and completeTrigger may all be null.
        /// </summary>
        public TutorialStep(
            [CanBeNull] string localizedText,
            TutorialHintPositionData hintPosition,
            TutorialArrowData        arrow,
            [CanBeNull] FillCoverHole[]    holes,
            bool                     isCanSkip,
            ITrigger                 completeTrigger = null
        ) {
            _localizedText   = localizedText;
            _arrow           = arrow;
            _holes           = holes;
            _hintPosition    = hintPosition;
            _isCanSkip       = isCanSkip;
            _completeTrigger = completeTrigger;
        }

        public string localizedText => _localizedText;

        public TutorialHintPositionData hintPosition => _hintPosition;
        public TutorialArrowData        arrow        => _arrow;
        /// <summary>
        /// Returns the stored array itself, so any change made through it shows up in this step.
        /// </summary>
        public FillCoverHole[]          holes => _holes;

        public bool isCanSkip => _isCanSkip;

        public ITrigger completeTrigger => _completeTrigger;
        
        public override string ToString() {
            return "TutorialStep{" +
                   "localizedText=" + (localizedText ?? "null") +
                   ", hintPosition=" + hintPosition +
                   ", arrow=" + arrow +
                   ", holes=" + holes.GetStringRepresentation() +
                   ", isCanSkip=" + isCanSkip +
                   ", completeTrigger=" + completeTrigger.GetDefaultStringRepresentation() +
                   '}';
        }

        /// <summary>
        /// Keeps the input order and gives one hole per rectangle, so three rectangles give three
        /// holes. As with a hole the cover gets from a rectangle alone, touches pass through.
        /// </summary>
        private static FillCoverHole[] RectsToHoles(Rect[] rects) {
            // A null input returns null rather than an empty array, so the step then has no holes
            // array at all.
            if (rects != null) {
                var count = rects.Length;
                var holes = new FillCoverHole[count];

                for (var i = 0; i < count; i++) {
                    holes[i] = new FillCoverHole(rects[i], false);
                }

                return holes;
            }

            return null;
        }

        #region Dispose

        /// <summary>
        /// Only reference fields are cleared. After disposal, localizedText, holes and
        /// completeTrigger read null, while hint position, arrow and isCanSkip keep their values.
        /// </summary>
        protected override void DoManagedDispose() {
            _holes = null;
            _localizedText = null;
            _completeTrigger = null;
        }

        #endregion
    }
}
