/*
 * Holds the tutorial model and a small immutable value type for a tutorial arrow. The model
 * carries no state of its own. The arrow pairs a Vector2 position with a Direction2D45 direction
 * and compares and hashes by both fields.
 */
using System;

namespace Zalrelor.Sherlock.Game.Model.Tutorial
{
    /// <summary>
    /// Модель Tutorial.
    /// </summary>
    public class Tutorial : Model, ITutorial
    {
        public override string ToString()
        {
            // Yields the literal text Tutorial{}, since the model has no fields to print.
            return $"{nameof(Tutorial)}{{}}";
        }

        protected override void DoManagedDispose()
        {
        }
    }

    public struct TutorialArrowData
    {
        public readonly UnityEngine.Vector2 position;
        public readonly Support.Enum.Direction2D45 direction;

        public TutorialArrowData(UnityEngine.Vector2 position, Support.Enum.Direction2D45 direction)
        {
            this.position = position;
            this.direction = direction;
        }

        public bool Equals(TutorialArrowData other)
        {
            return position.Equals(other.position) && direction == other.direction;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The is-check rejects boxed values of any other type before unboxing, so the cast
            // cannot throw.
            return obj is TutorialArrowData && Equals((TutorialArrowData) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies the position hash by 397 and XORs in the direction's integer value.
                // unchecked makes the multiply wrap on overflow even in a checked build context.
                return (position.GetHashCode() * 397) ^ (int) direction;
            }
        }

        public override string ToString()
        {
            return $"{nameof(TutorialArrowData)}" + "{" + $"{nameof(position)}={position}" + $",{nameof(direction)}={direction}" + "}";
        }
    }
}
