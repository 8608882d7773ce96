/*
 * A UI completion condition identified only by elementPath; equality and hashing both rest on that
 * string, so two conditions naming the same path are interchangeable as keys.
 */
namespace Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions {
    public struct TutorialCompleteOnUITrigger : ITutorialCompleteCondition {
        public readonly string elementPath;
        
        public TutorialCompleteOnUITrigger(string elementPath) {
            this.elementPath = elementPath;
        }

        public override bool Equals(object obj) {
            return obj is TutorialCompleteOnUITrigger trigger && Equals(trigger);
        }

        public override int GetHashCode() {
            // A null path hashes to 0, which matches string.Equals treating two null paths as
            // equal.
            return elementPath?.GetHashCode() ?? 0;
        }

        public override string ToString() {
            return $"{nameof(TutorialCompleteOnUITrigger)}{{elementPath={elementPath}}}";
        }

        private bool Equals(TutorialCompleteOnUITrigger other) {
            return string.Equals(elementPath, other.elementPath);
        }
    }
}
