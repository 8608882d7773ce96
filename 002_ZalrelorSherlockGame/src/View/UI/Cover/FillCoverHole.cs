/*
 * Immutable record of one cover hole: local rect for hit tests, raycast-blocking flag, scaled
 * corner radius, and screen-space rect packed as x, y, width, height.
 */
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    public struct FillCoverHole
    {
        public readonly Rect rect;
        public readonly bool isBlockRaycasts;
        public readonly float cornerRadius;
        public readonly Vector4 hole;
        
        /// <summary>
        /// Only rect is validated: a zero or negative width or height throws
        /// ArgumentOutOfRangeException. hole defaults to the zero vector, and a cornerRadius of -1
        /// is stored as given.
        /// </summary>
        public FillCoverHole(Rect rect, bool isBlockRaycasts, float cornerRadius = -1, Vector4 hole = new Vector4())
        {
            if (rect.width <= 0 || rect.height <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(rect), rect, "Invalid hole rect");
            }

            this.rect = rect;
            this.isBlockRaycasts = isBlockRaycasts;
            this.cornerRadius = cornerRadius;
            this.hole = hole;
        }

        /// <summary>
        /// Compares all four fields exactly, including float equality on the radius.
        /// </summary>
        public bool Equals(FillCoverHole other)
        {
            return rect.Equals(other.rect) && isBlockRaycasts == other.isBlockRaycasts
                && cornerRadius.Equals(other.cornerRadius) && hole.Equals(other.hole);
        }
        
        public override string ToString()
            => $"{nameof(FillCover)}{{rect={rect},isBlockRaycasts={isBlockRaycasts},cornerRadius={cornerRadius},hole={hole},}}";

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is FillCoverHole hole && Equals(hole);
        }

        /// <summary>
        /// Folds the fields in with the multiplier 397. unchecked lets the products wrap on
        /// overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = rect.GetHashCode();
                hashCode = (hashCode * 397) ^ isBlockRaycasts.GetHashCode();
                hashCode = (hashCode * 397) ^ cornerRadius.GetHashCode();
                hashCode = (hashCode * 397) ^ hole.GetHashCode();
                return hashCode;
            }
        }

    }

}
