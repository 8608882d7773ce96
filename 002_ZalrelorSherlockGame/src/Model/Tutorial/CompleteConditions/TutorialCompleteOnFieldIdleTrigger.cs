/*
 * A field-idle completion condition with no data: every instance equals every other instance.
 * ToString prints an empty brace pair, and the hash is always the constant 17.
 */
namespace Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions {
    public struct TutorialCompleteOnFieldIdleTrigger : ITutorialCompleteCondition {
        public override string ToString() {
            return $"{nameof(TutorialCompleteOnFieldIdleTrigger)}{{}}";
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            return obj is TutorialCompleteOnFieldIdleTrigger;
        }

        public override int GetHashCode() {
            return 17;
        }
    }
}
