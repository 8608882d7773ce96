/*
 * Names a UI element to highlight during a tutorial step, with an optional arrow direction and
 * raycast-blocking flag that default to None and false. Equality, hashing and ToString all read
 * the same three readonly fields.
 */
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Model.Tutorial.Pieces {
    /// <summary>
    /// Подсветка UI-элемента.
    /// </summary>
    public struct TutorialHighlightUIElement : ITutorialPiece {
        public readonly string   elementName;
        public readonly Direction2D45 arrowDirection;
        public readonly bool     isBlockRaycasts;
        
        public TutorialHighlightUIElement(
            string  elementName,
            Direction2D45  arrowDirection = Direction2D45.None,
            bool    isBlockRaycasts     = false
        ) {
            this.elementName     = elementName;
            this.arrowDirection  = arrowDirection;
            this.isBlockRaycasts = isBlockRaycasts;
        }

        public override string ToString() {
            return "TutorialHighlightUIElement{" +
                   $"elementName={elementName}, " +
                   $"arrowDirection={arrowDirection}, " +
                   $"isBlockRaycasts={isBlockRaycasts}" +
                   '}';
        }

        public override bool Equals(object obj) {
            return obj is TutorialHighlightUIElement other && Equals(other);
        }

        public override int GetHashCode() {
            unchecked {
                // A null name contributes 0, and then the enum's integer value and the flag are
                // mixed in with the 397 multiplier, wrapping on overflow.
                var hashCode = (elementName != null ? elementName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) arrowDirection;
                hashCode = (hashCode * 397) ^ isBlockRaycasts.GetHashCode();
                return hashCode;
            }
        }

        private bool Equals(TutorialHighlightUIElement other) {
            // string.Equals treats two null names as equal, which matches the 0 hash given to null
            // above.
            return string.Equals(elementName, other.elementName)     &&
                   arrowDirection == other.arrowDirection &&
                   isBlockRaycasts == other.isBlockRaycasts;
        }
    }
}
