/*
 * A tutorial and step requirement naming one Screen value. That value alone decides equality, and
 * its integer value is returned as the hash, so requirements for the same screen are
 * interchangeable.
 */
using Zalrelor.Sherlock.Game.Controller.View.UI;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredScreen : ITutorialRequirement, ITutorialStepRequirement {
        public readonly Screen screenId;

        public TutorialRequiredScreen(Screen screenId) {
            this.screenId = screenId;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;

            // Null and other types return false before the unboxing cast.
            return obj is TutorialRequiredScreen && Equals((TutorialRequiredScreen) obj);
        }

        public override int GetHashCode() {
            return (int) screenId;
        }
        
        public override string ToString() {
            return $"{nameof(TutorialRequiredScreen)}{{{nameof(screenId)}={screenId}}}";
        }

        private bool Equals(TutorialRequiredScreen other) {
            return screenId == other.screenId;
        }
    }
}
