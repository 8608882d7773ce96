/*
 * Places a tutorial hint from data: a Rect area to place it in plus a horizontal and a vertical
 * alignment. The struct is immutable, and Equals, the hash and ToString all read the same three
 * fields.
 */
using System;
using Zalrelor.Sherlock.Support.Enum;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Tutorial {
    /// <summary>
    /// Позиционирование подсказки по данным.
    /// </summary>
    public struct TutorialHintPositionData {
        public readonly Rect placementArea;
        public readonly HorizontalAlign horizontalAlign;
        public readonly VerticalAlign   verticalAlign;

        public TutorialHintPositionData(Rect placementArea, HorizontalAlign horizontalAlign, VerticalAlign verticalAlign) {
            this.placementArea       = placementArea;
            this.horizontalAlign     = horizontalAlign;
            this.verticalAlign       = verticalAlign;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            // Compares runtime types, so null and any boxed value of another type return false
            // before the unboxing cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((TutorialHintPositionData) obj);
        }

        public override int GetHashCode() {
            unchecked {
                // The Rect hash starts the chain, and each alignment's integer value is folded in
                // with 397 and XOR, wrapping on overflow.
                var hashCode = placementArea.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) horizontalAlign;
                hashCode = (hashCode * 397) ^ (int) verticalAlign;
                return hashCode;
            }
        }

        public override string ToString() {
            return "TutorialHintPositionData{" +
                   $"placementArea={placementArea}, " +
                   $"horizontalAlign={horizontalAlign}, " +
                   $"verticalAlign={verticalAlign}" +
                   '}';
        }

        private bool Equals(TutorialHintPositionData other) {
            // Rect.Equals compares the rectangle's floats exactly, so areas that differ only by
            // rounding count as different.
            return placementArea.Equals(other.placementArea)     &&
                   horizontalAlign == other.horizontalAlign &&
                   verticalAlign == other.verticalAlign;
        }
    }
}
