/*
 * A step requirement that a given animation is not running; the constructor refuses
 * AnimationId.None by throwing InvalidEnumArgumentException. Equality and the hash use only the
 * enum, and its integer value is returned directly as the hash.
 */
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredAnimationNotRunning : ITutorialStepRequirement {
        public readonly AnimationId animationId;

        /// <summary>
        /// None is rejected, so every instance names a real animation, except default(T),
        /// which skips this constructor.
        /// </summary>
        public TutorialRequiredAnimationNotRunning(AnimationId animationId) {
            if (animationId == AnimationId.None)
                throw new InvalidEnumArgumentException(nameof(animationId), (int) animationId, typeof(AnimationId));
            this.animationId = animationId;
        }

        public override string ToString() {
            return $"{nameof(TutorialRequiredAnimationNotRunning)}{{{nameof(animationId)}={animationId}}}";
        }

        public override bool Equals(object obj) {
            // Any non-matching type, including null, fails the is test and returns false.
            return obj is TutorialRequiredAnimationNotRunning && Equals((TutorialRequiredAnimationNotRunning) obj);
        }

        public override int GetHashCode() {
            // Distinct ids give distinct hashes, since the hash is the id's integer value.
            return (int) animationId;
        }

        private bool Equals(TutorialRequiredAnimationNotRunning other) {
            return animationId == other.animationId;
        }
    }
}
