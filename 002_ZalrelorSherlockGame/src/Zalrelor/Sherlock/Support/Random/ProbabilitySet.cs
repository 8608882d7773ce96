/*
 * Turns integer percentages into fractions once, then picks an event index from a uniform random
 * draw by walking their running sum. Zero excludes an entry, positive values are capped at 100,
 * and negative entries split whatever is left of 100 equally.
 */
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using System;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Zalrelor.Sherlock.Support.Random
{
    public class ProbabilitySet : IProbabilitySet
    {
        private readonly float[] _probabilities;

        public ProbabilitySet([NotNull, NotEmpty] int[] probabilities)
        {
            if (probabilities == null || probabilities.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(probabilities), probabilities);
            }

            var total = 0;
            var specified = 0;
            var unspecified = 0;
            var count = probabilities.Length;
            this._probabilities = new float[count];
            for (var i = 0; i < count; ++i)
            {
                var probability = probabilities[i];
                if (probability != 0)
                {
                    ++specified;
                    if (probability > 0)
                    {
                        // The capped value is written back into the caller's array as well as
                        // added to total.
                        total += (probabilities[i] = Math.Min(probability, 100));
                    }
                    else
                    {
                        ++unspecified;
                    }
                }
            }

            if (specified <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(probabilities));
            }

            // Example: {50, -1, -1, 0} gives total 50 and two unspecified entries, so each gets
            // (100 - 50) / 2 = 25, and the stored fractions are 0.5, 0.25, 0.25 and 0. If the
            // positive entries exceed 100, this share comes out negative.
            var defaultProbability = unspecified > 0 ? (float)(100 - total) / unspecified : 0;
            for (var i = 0; i < count; ++i)
            {
                var probability = probabilities[i];
                this._probabilities[i] = (probability >= 0 ? probability : defaultProbability) / 100;
            }
        }

        public int GetEventIndex(IRandomGenerator randomGenerator)
        {
            if (randomGenerator == null)
            {
                throw new ArgumentNullException(nameof(randomGenerator));
            }

            var probabilities = this._probabilities;
            var length = probabilities.Length;
            var total = 0f;

            var currentIndex = -1;
            var probability = randomGenerator.Next(0, int.MaxValue) / (float)int.MaxValue;
            // Entries of zero or below are skipped. With 0.5, 0.25, 0.25, 0 and a draw of 0.6,
            // index 0 reaches 0.5 and index 1 reaches 0.75, so 1 is returned; if the sums never
            // reach the draw, -1 comes back.
            for (var i = 0; i < length; ++i)
            {
                currentIndex = i;
                var p = probabilities[i];
                if (p > 0)
                {
                    total += p;
                    if (probability <= total)
                    {
                        break;
                    }
                }
                currentIndex = -1;
            }

            return currentIndex;
        }
    }
}
