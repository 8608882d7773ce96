/*
 * Holds a tutorial hint text as a plain string, together with where the hint sits relative to its
 * target and a shift direction. One constructor accepts an ILocalizedString and turns it into a
 * string at once, so equality and hashing always compare finished text rather than the localized
 * object.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Pieces {
    /// <summary>
    /// Текст туториала.
    /// </summary>
    public struct TutorialText : ITutorialPiece {
        public readonly string localizedText;
        public readonly TutorialHintPositionRelative positionRelative;
        public readonly Direction2D45  positionShift;

        /// <summary>
        /// Calls ToString on localizedText during construction, so a null argument throws before
        /// the other constructor runs, and the stored string stays fixed afterwards.
        /// </summary>
        public TutorialText(
            ILocalizedString localizedText,
            TutorialHintPositionRelative positionRelative,
            Direction2D45  positionShift
        ) : this(localizedText.ToString(), positionRelative, positionShift) { }

        public TutorialText(
            string localizedText,
            TutorialHintPositionRelative positionRelative,
            Direction2D45  positionShift
        ) {
            this.localizedText   = localizedText;
            this.positionRelative = positionRelative;
            this.positionShift    = positionShift;
        }

        public override bool Equals(object obj) {
            if (object.ReferenceEquals(null, obj)) return false;
            // Boxed comparison: null and any other runtime type return false before the unboxing
            // cast, which could otherwise throw.
            if (obj.GetType() != GetType()) return false;
            return Equals((TutorialText) obj);
        }

        public override int GetHashCode() {
            unchecked {
                var hashCode = (localizedText != null ? localizedText.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) positionRelative;
                hashCode = (hashCode * 397) ^ (int) positionShift;
                return hashCode;
            }
        }

        public override string ToString() {
            return "TutorialText{" +
                   $"localizedText={localizedText}" +
                   $", positionRelative={positionRelative}" +
                   $", positionShift={positionShift}" +
                   '}';
        }

        private bool Equals(TutorialText other) {
            return string.Equals(localizedText, other.localizedText) &&
                   (positionRelative == other.positionRelative)      &&
                   (positionShift == other.positionShift);
        }
    }
}
