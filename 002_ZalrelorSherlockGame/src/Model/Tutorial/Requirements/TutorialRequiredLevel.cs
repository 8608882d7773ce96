/*
 * A requirement on the player level, stored as a number paired with a MathRelation; the
 * one-argument constructor picks Greater as the relation.
 */
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredLevel : ITutorialRequirement, ITutorialStepRequirement {
        public readonly int level;
        public readonly MathRelation relation;
        
        public TutorialRequiredLevel(int level) : this(level, MathRelation.Greater) {}

        public TutorialRequiredLevel(int level, MathRelation relation) {
            this.level    = level;
            this.relation = relation;
        }
        
        public override string ToString() {
            return $"{nameof(TutorialRequiredLevel)}{{" +
                   $"{nameof(level)}={level}, " +
                   $"{nameof(relation)}={relation}" +
                   '}';
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;

            return obj is TutorialRequiredLevel && Equals((TutorialRequiredLevel) obj);
        }

        public override int GetHashCode() {
            unchecked {
                // Only the low byte of the relation enters the hash. For level 2 the product is
                // 794 before that byte is XORed in, and unchecked lets large levels wrap.
                return (level * 397) ^ (byte) relation;
            }
        }
        
        private bool Equals(TutorialRequiredLevel other) {
            // Both fields must match, so the same level with a different relation is a different
            // requirement.
            return level == other.level && relation == other.relation;
        }
    }
}
