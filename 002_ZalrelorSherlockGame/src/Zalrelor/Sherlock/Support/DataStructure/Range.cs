/*
 * Inclusive integer range whose constructor rejects a max below the min.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.DataStructure
{
    /// <summary>
    /// Целочисленный диапазон.
    /// </summary>
    public struct Range
    {
        public readonly int min;
        public readonly int max;

        public Range(int minValue = 0, int maxValue = 0)
        {
            if (maxValue < minValue)
                throw new ArgumentOutOfRangeException(nameof(maxValue));
            this.min = minValue;
            this.max = maxValue;
        }

        /// <summary>
        /// Range(5) picks this overload and gives [0..5]. A negative single argument throws, since
        /// max would fall below 0.
        /// </summary>
        public Range(int maxValue) : this(0, maxValue)
        {
        }

        /// <summary>
        /// Входит ли заданное значение в промежуток.
        /// </summary>
        [Pure]
        public bool Contains(int value)
        {
            // Both ends count, so [2..4] contains 2, 3 and 4.
            return min <= value && value <= max;
        }

        public override string ToString()
        {
            return $"[{min}..{max}]";
        }
    }
}
