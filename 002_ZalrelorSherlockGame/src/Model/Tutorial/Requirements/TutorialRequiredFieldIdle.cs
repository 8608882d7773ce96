/*
 * A field-idle step requirement with no fields: all instances are equal, null and other types are
 * not, and the hash is the constant 17.
 */
namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredFieldIdle : ITutorialStepRequirement {
        public override string ToString() {
            return $"{nameof(TutorialRequiredFieldIdle)}{{}}";
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;

            return obj is TutorialRequiredFieldIdle;
        }

        public override int GetHashCode() {
            return 17;
        }
    }
}
