/*
 * Builds debug strings for sequences: a type-name-and-count form, a bracketed comma-separated
 * list, and a plain join with a chosen separator.
 */
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class EnumerableExtension
    {
        public static string GetStringRepresentation<TItem>(this IEnumerable<TItem> list,
            bool shortFormat = false)
            where TItem : IStringRepresentable
        {
            if (list == null)
                return "null";
            if (shortFormat)
            {
                var count = 0;
                foreach (var item in list)
                    count++;

                // For example, three items of type Foo give "Foo[3]"; the items themselves are
                // never formatted.
                return string.Concat(typeof(TItem).Name, "[", count, "]");
            }
            else
            {
                // Items are formatted with ToString, and an empty sequence gives "[]".
                var str = string.Empty;
                foreach (var item in list)
                {
                    if (str.Length > 0)
                        str += ", ";
                    str += item.ToString();
                }

                return string.Concat("[", str, "]");
            }
        }

        public static string GetStringRepresentationSimple<TItem>(this IEnumerable<TItem> enumerable)
        {
            if (enumerable == null)
                return "null";

            return "[" + string.Join(", ", enumerable) + "]";
        }

        /// <summary>
        /// Объединяет элементы перечисления, разделяя их строковым представлением разделителя.
        /// </summary>
        public static string Join<TItem>(this IEnumerable<TItem> enumerable,
            [CanBeNull] string separator = ",")
        {
            // A null separator joins the items with nothing between them.
            return string.Join(separator ?? string.Empty, enumerable);
        }
    }
}
