/*
 * A tutorial and step requirement naming one SherlockWindow; that enum value alone drives
 * equality, and its integer value is the hash.
 */
using Zalrelor.Sherlock.Game.View.UI.Window;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredWindow : ITutorialRequirement, ITutorialStepRequirement {
        public readonly SherlockWindow window;

        public TutorialRequiredWindow(SherlockWindow window) {
            this.window = window;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;

            // Null and other types return false before the cast, which would otherwise throw on a
            // mismatched box.
            return obj is TutorialRequiredWindow && Equals((TutorialRequiredWindow) obj);
        }

        public override int GetHashCode() {
            return (int) window;
        }
        
        public override string ToString() {
            return $"{nameof(TutorialRequiredWindow)}{{window={window}}}";
        }

        private bool Equals(TutorialRequiredWindow other) {
            return window == other.window;
        }
    }
}
