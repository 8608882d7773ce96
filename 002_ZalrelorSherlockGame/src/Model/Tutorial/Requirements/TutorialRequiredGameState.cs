/*
 * A step requirement naming one GameState; equality compares that state and the hash is its
 * integer value, so two requirements for the same state are equal.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredGameState : ITutorialStepRequirement {
        public readonly GameState state;
        
        public TutorialRequiredGameState(GameState state) {
            this.state = state;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            // Null and other types return false; only a boxed TutorialRequiredGameState reaches
            // the typed comparison.
            return obj is TutorialRequiredGameState && Equals((TutorialRequiredGameState) obj);
        }

        public override int GetHashCode() {
            return (int) state;
        }
        
        private bool Equals(TutorialRequiredGameState other) {
            return state == other.state;
        }
    }
}
