/*
 * Requires that no windows are open, with noDialog defaulting to true and an optional array of
 * SherlockWindow values to exempt. Two shorter constructors fill in the missing argument: one
 * gives no exemptions, the other sets noDialog to true.
 */
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredNoWindows : ITutorialRequirement, ITutorialStepRequirement {
        public readonly bool noDialog;
        [CanBeNull]
        public readonly SherlockWindow[] except;

        public TutorialRequiredNoWindows(bool noDialog = true) : this(noDialog, null) {}

        public TutorialRequiredNoWindows([CanBeNull] SherlockWindow[] except) : this(true, except) {}
        
        public TutorialRequiredNoWindows(bool noDialog, [CanBeNull] SherlockWindow[] except) {
            this.noDialog = noDialog;
            this.except   = except;
        }

        public override bool Equals(object obj) {
            return obj is TutorialRequiredNoWindows && Equals((TutorialRequiredNoWindows) obj);
        }

        public override int GetHashCode() {
            unchecked {
                // The array contributes its reference hash, not one built from its contents; a
                // null array contributes 0.
                return (noDialog.GetHashCode() * 397) ^ (except != null ? except.GetHashCode() : 0);
            }
        }

        public override string ToString() {
            return $"{nameof(TutorialRequiredNoWindows)}{{" +
                   $"{nameof(noDialog)}={noDialog}, " +
                   $"{nameof(except)}={except.GetStringRepresentation()}" +
                   '}';
        }

        private bool Equals(TutorialRequiredNoWindows other) {
            // This two-argument Equals is the static object.Equals, so except arrays match only
            // when both are null or both are the same array instance.
            return noDialog == other.noDialog && Equals(except, other.except);
        }
    }
}
