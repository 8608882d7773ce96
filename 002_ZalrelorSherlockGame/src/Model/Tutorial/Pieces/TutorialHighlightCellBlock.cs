/*
 * Describes a rectangular block of field cells, from min to max, to highlight in a tutorial, with
 * an optional arrow direction and a flag for blocking raycasts. Two constructors fill the same
 * four readonly fields, one for a span and one for a single cell. Value equality, hashing and
 * ToString all cover the same four fields.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Pieces {
    /// <summary>
    /// Подсветка заблокированного участка поля.
    /// </summary>
    public struct TutorialHighlightCellBlock : ITutorialPiece {
        public readonly Position  min;
        public readonly Position  max;
        public readonly Direction2D45  arrowDirection;
        public readonly bool      isBlockRaycasts;

        public TutorialHighlightCellBlock(
            Position  min,
            Position  max,
            Direction2D45  arrowDirection = Direction2D45.None,
            bool      isBlockRaycasts     = false
        ) {
            this.min             = min;
            this.max             = max;
            this.arrowDirection  = arrowDirection;
            this.isBlockRaycasts = isBlockRaycasts;
        }

        /// <summary>
        /// Single-cell form: min and max both get position, so the block covers exactly that one
        /// cell.
        /// </summary>
        public TutorialHighlightCellBlock(
            Position  position,
            Direction2D45  arrowDirection = Direction2D45.None,
            bool      isBlockRaycasts     = false
        ) {
            min             = position;
            max             = position;
            this.isBlockRaycasts = isBlockRaycasts;
            this.arrowDirection  = arrowDirection;
        }
        
        public override string ToString() {
            return "TutorialHighlightCellBlock{" +
                   $"min={min}, " +
                   $"max={max}, " +
                   $"arrowDirection={arrowDirection}, " +
                   $"isBlockRaycasts={isBlockRaycasts}" +
                   '}';
        }

        public override bool Equals(object obj) {
            return obj is TutorialHighlightCellBlock other && Equals(other);
        }

        public override int GetHashCode() {
            // Multiply-by-397 and XOR folds each field in turn; unchecked lets the products wrap
            // instead of throwing if the project compiles with overflow checks.
            unchecked {
                var hashCode = min.GetHashCode();
                hashCode = (hashCode * 397) ^ max.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) arrowDirection;
                hashCode = (hashCode * 397) ^ isBlockRaycasts.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Must compare the same four fields the hash uses, so equal blocks always hash alike.
        /// </summary>
        private bool Equals(TutorialHighlightCellBlock other) {
            return min.Equals(other.min)         &&
                   max.Equals(other.max)         &&
                   arrowDirection == other.arrowDirection &&
                   isBlockRaycasts == other.isBlockRaycasts;
        }
    }
}
