/*
 * Requires the preloader to be in the state given by isActive, which defaults to false; equality
 * and the hash both use that flag alone.
 */
namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredPreloaderState : ITutorialRequirement, ITutorialStepRequirement {
        public readonly bool isActive;

        public TutorialRequiredPreloaderState(bool isActive = false) {
            this.isActive = isActive;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            // Null and other types return false; a boxed TutorialRequiredPreloaderState is unboxed
            // by the pattern and compared by its flag.
            return obj is TutorialRequiredPreloaderState state && Equals(state);
        }

        public override int GetHashCode() {
            return isActive.GetHashCode();
        }
        
        public override string ToString() {
            return $"{nameof(TutorialRequiredPreloaderState)}{{isActive={isActive}}}";
        }

        private bool Equals(TutorialRequiredPreloaderState other) {
            return isActive == other.isActive;
        }
    }
}
