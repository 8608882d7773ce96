/*
 * A step requirement holding one ScreenUIElementType value named types. Equality compares that
 * value as a whole, and the hash is its integer value.
 */
using Zalrelor.Sherlock.Game.Controller.View.UI;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredScreenUIElementsShown : ITutorialStepRequirement {
        public readonly ScreenUIElementType types;

        public TutorialRequiredScreenUIElementsShown(ScreenUIElementType types) {
            this.types = types;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;

            // Null and other types return false; only a boxed instance of this struct is unboxed
            // and compared.
            return obj is TutorialRequiredScreenUIElementsShown && Equals((TutorialRequiredScreenUIElementsShown) obj);
        }

        public override int GetHashCode() {
            return (int) types;
        }
        
        public override string ToString() {
            return $"{nameof(TutorialRequiredScreenUIElementsShown)}{{{nameof(types)}={types}}}";
        }

        private bool Equals(TutorialRequiredScreenUIElementsShown other) {
            return types == other.types;
        }
    }
}
