/*
 * A requirement on investigation progress, given as season, chapter, mission number and action
 * index plus a MathRelation. It implements both requirement interfaces, so it can gate a whole
 * tutorial or a single step. The shorter constructor fixes actionIndex at 0, and both constructors
 * default the relation to Equal. Equality compares all five fields, and the hash folds them in the
 * same order.
 */
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    public struct TutorialRequiredInvestigationProgress : ITutorialRequirement, ITutorialStepRequirement {
        public readonly ushort season;
        public readonly ushort chapter;
        public readonly ushort missionNum;
        public readonly short  actionIndex;
        public readonly MathRelation relation;

        /// <summary>
        /// Chains to the full constructor with actionIndex 0, so (1, 2, 3) equals (1, 2, 3, 0).
        /// </summary>
        public TutorialRequiredInvestigationProgress (
            ushort season,
            ushort chapter,
            ushort missionNum,
            MathRelation relation = MathRelation.Equal
        ) : this(season, chapter, missionNum, 0, relation) {}

        public TutorialRequiredInvestigationProgress(
            ushort       season,
            ushort       chapter,
            ushort       missionNum,
            short        actionIndex,
            MathRelation relation = MathRelation.Equal
        ) {
            this.season      = season;
            this.chapter     = chapter;
            this.missionNum  = missionNum;
            this.actionIndex = actionIndex;
            this.relation    = relation;
        }


        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;

            return obj is TutorialRequiredInvestigationProgress && Equals((TutorialRequiredInvestigationProgress) obj);
        }

        public override int GetHashCode() {
            // Each field is folded in with a multiply by 397 and an XOR. Because a ushort hashes
            // to its own value, season 1 and chapter 2 give 1 * 397 ^ 2 = 399 before the mission
            // number is mixed in.
            unchecked {
                var hashCode = season.GetHashCode();
                hashCode = (hashCode * 397) ^ chapter.GetHashCode();
                hashCode = (hashCode * 397) ^ missionNum.GetHashCode();
                hashCode = (hashCode * 397) ^ actionIndex.GetHashCode();
                hashCode = (hashCode * 397) ^ relation.GetHashCode();
                return hashCode;
            }
        }
        
        public override string ToString() {
            return $"{nameof(TutorialRequiredInvestigationProgress)}{{" +
                   $"{nameof(season)}={season}, " +
                   $"{nameof(chapter)}={chapter}, " +
                   $"{nameof(missionNum)}={missionNum}, " +
                   $"{nameof(actionIndex)}={actionIndex}, " +
                   $"{nameof(relation)}={relation}" +
                   '}';
        }

        /// <summary>
        /// Covers the same five fields the hash uses.
        /// </summary>
        private bool Equals(TutorialRequiredInvestigationProgress other) {
            return season == other.season         &&
                   chapter == other.chapter       &&
                   missionNum == other.missionNum &&
                   actionIndex == other.actionIndex &&
                   relation == other.relation;
        }
    }
}
