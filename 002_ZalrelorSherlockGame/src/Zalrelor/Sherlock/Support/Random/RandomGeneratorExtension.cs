/*
 * Extension helpers on IRandomGenerator: bounded integers, coin flips, picking or removing random
 * list elements, drawing several distinct picks, and weighted picks through an optional
 * probability set. Every index comes from Next(0, count), so the code relies on the upper bound
 * being exclusive.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Support.Random
{
    public static class RandomGeneratorExtension
    {
        /// <summary>
        /// Draws from 0 up to but not including maxValue, the form Shuffle relies on when it calls
        /// Next(i + 1).
        /// </summary>
        public static int Next([NotNull] this IRandomGenerator randomGenerator, int maxValue)
        {
            if (randomGenerator == null) throw new ArgumentNullException(nameof(randomGenerator));

            return randomGenerator.Next(0, maxValue);
        }

        /// <summary>
        /// True when the draw from {0, 1} is 0, which is about half the time for an even generator.
        /// </summary>
        public static bool Next([NotNull] this IRandomGenerator randomGenerator)
        {
            if (randomGenerator == null) throw new ArgumentNullException(nameof(randomGenerator));

            return randomGenerator.Next(0, 2) == 0;
        }

        public static T GetRandom<T>(
            [NotNull] this IRandomGenerator randomGenerator,
            [NotNull] [NotEmpty] IReadOnlyList<T> elements)
        {
            if (randomGenerator == null) throw new ArgumentNullException(nameof(randomGenerator));
            if (elements == null || elements.Count <= 0)
                throw new ArgumentNullOrEmptyException(nameof(elements), elements);

            return elements[randomGenerator.Next(0, elements.Count)];
        }

        /// <summary>
        /// Removes in constant time by moving the last element into the picked slot, so list order
        /// is not kept. Example: [a,b,c,d] with index 1 returns b and leaves [a,d,c].
        /// </summary>
        public static T RemoveRandom<T>(
            [NotNull] this IRandomGenerator randomGenerator,
            [NotNull] [NotEmpty] IList<T> elements)
        {
            if (randomGenerator == null) throw new ArgumentNullException(nameof(randomGenerator));
            if (elements == null || elements.Count <= 0)
                throw new ArgumentNullOrEmptyException(nameof(elements), elements);

            var count = elements.Count;
            var lastIndex = count - 1;
            var index = randomGenerator.Next(0, count);
            var element = elements[index];
            elements[index] = elements[lastIndex];
            elements.RemoveAt(lastIndex);
            return element;
        }

        /// <summary>
        /// Picks count elements without repeating a position by drawing from a shrinking copy; the
        /// input is not modified. A count of 0 or less returns an empty list, and a count above the
        /// element count throws.
        /// </summary>
        public static List<T> GetRandomList<T>(
            [NotNull] this IRandomGenerator randomGenerator,
            [NotNull] [NotEmpty] IReadOnlyList<T> elements,
            int count)
        {
            if (randomGenerator == null) throw new ArgumentNullException(nameof(randomGenerator));
            if (elements == null || elements.Count == 0)
                throw new ArgumentNullOrEmptyException(nameof(elements), elements);
            if (elements.Count < count) throw new ArgumentOutOfRangeException(nameof(count));

            var result = new List<T>();
            var source = new List<T>(elements);
            while (result.Count < count)
            {
                var element = GetRandom<T>(randomGenerator, source);
                result.Add(element);
                // Remove drops the first equal value, so with duplicate values in the input only
                // one copy goes per pick.
                source.Remove(element);
            }
            return result;
        }

        /// <summary>
        /// The probability set chooses the index when one is given. A null set, or an index outside
        /// 0..count-1 (such as -1), falls back to a uniform pick.
        /// </summary>
        public static T GetRandom<T>(
            [NotNull] this IRandomGenerator randomGenerator,
            [NotNull] [NotEmpty] IReadOnlyList<T> events,
            [CanBeNull] IProbabilitySet probabilitySet)
        {
            if (randomGenerator == null) throw new ArgumentNullException(nameof(randomGenerator));
            if (events == null || events.Count <= 0)
                throw new ArgumentNullOrEmptyException(nameof(events), events);

            var eventCount = events.Count;
            var eventIndex = probabilitySet != null ? probabilitySet.GetEventIndex(randomGenerator) : -1;
            if (eventIndex < 0 || eventIndex >= eventCount)
            {
                eventIndex = randomGenerator.Next(0, eventCount);
            }
            return events[eventIndex];
        }

        /// <summary>
        /// Picks from the fixed list of element colours, weighted by the optional set.
        /// </summary>
        public static ElementColor GetRandomColor(
            [NotNull] this IRandomGenerator randomGenerator,
            [CanBeNull] IProbabilitySet colorProbabilitySet)
        {
            return GetRandom<ElementColor>(randomGenerator, GameplayEnumTypeExtension.elementColors, colorProbabilitySet);
        }
    }
}
