/*
 * A swap completion condition that carries no data. Equals is true for any boxed
 * TutorialCompleteOnSwapTrigger and false for null or any other type, and every instance hashes to
 * 17.
 */
namespace Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions {
    public struct TutorialCompleteOnSwapTrigger : ITutorialCompleteCondition {
        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            return obj is TutorialCompleteOnSwapTrigger;
        }

        public override int GetHashCode() {
            return 17;
        }

        public override string ToString() {
            return $"{nameof(TutorialCompleteOnSwapTrigger)}{{}}";
        }
    }
}
