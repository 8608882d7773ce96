using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using Debug = UnityEngine.Debug;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class ListExtension
    {
        /// <summary>
        /// Возвращает элемент массива по индексу, если индекс выходит за массив - значение по умолчанию.
        /// </summary>
        [CanBeNull]
        public static TElement ElementAt<TElement>(this IReadOnlyList<TElement> list, int index)
        {
            // A null list or any index outside 0..Count-1 yields default, so a caller cannot tell
            // a miss from a stored default value.
            if (list != null && index >= 0 && index < list.Count)
                return list[index];

            return default(TElement);
        }


        /// <summary>
        /// Очищает лист, возвращая прежде его содержимое в массиве. Возвращает null, если лист == null.
        /// </summary>
        [CanBeNull]
        public static TElement[] ToArrayAndClearSafe<TElement>([CanBeNull] this List<TElement> list)
        {
            if (list == null)
                return null;
            return ToArrayAndClear<TElement>(list);
        }
        
        /// <summary>
        /// Очищает лист, возвращая прежде его содержимое в массиве. <c>Выбрасывается исключение если лист == null.</c>
        /// </summary>
        /// <exception cref="ArgumentNullException">Если лист равен null.</exception>
        [NotNull]
        public static TElement[] ToArrayAndClear<TElement>([NotNull] this List<TElement> list)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            // The copy is taken before clearing; reversing the order would always return an empty
            // array.
            var arr = list.ToArray();
            list.Clear();
            return arr;
        }

        public static string GetStringRepresentation<TItem>(this IList<TItem> list)
        {
            // Goes through the simple form, so items need no IStringRepresentable constraint here.
            return list.GetStringRepresentationSimple();
        }

        /// <summary>
        /// Возвращает и удаляет последний элемент листа. В случае, если 
        /// лист равен null или его длина - 0, вернет значение по умолчанию.
        /// </summary>
        [CanBeNull]
        public static TItem Pop<TItem>([CanBeNull] this IList<TItem> list)
        {
            if (list == null || list.Count == 0)
                return default(TItem);

            // Removing from the end avoids shifting the other elements, unlike Shift.
            var lastIndex = list.Count - 1;
            var item = list[lastIndex];
            list.RemoveAt(lastIndex);

            return item;
        }

        /// <summary>
        /// Возвращает первый элемент листа и удаляет его. В случае, если 
        /// лист равен null или его длина - 0, вернет значение по умолчанию.
        /// </summary>
        [CanBeNull]
        public static TItem Shift<TItem>([CanBeNull] this IList<TItem> list)
        {
            if (list == null || list.Count == 0)
                return default(TItem);

            var item = list[0];
            // RemoveAt(0) shifts every remaining element, so on long lists this costs time in
            // proportion to Count.
            list.RemoveAt(0);

            return item;
        }

        /// <summary>
        /// Меняет местами два элемента листа с указанными индексами. Кидает исключение, если список пуст или null,
        /// или один из индексов выходит за пределы. <b>Обратите внимание, что т.к. элемент — класс, меняется ссылка,
        /// а не значение поля/свойства, на которое она указывает.</b>
        /// </summary>
        public static void Swap<TElement>([NotNull] this IList<TElement> list, int indexA, int indexB)
        {
            // Null and empty lists are rejected together, before any index check.
            if (list == null || list.Count <= 0)
                throw new ArgumentNullOrEmptyException(nameof(list), list);
            
            var count = list.Count;
            if (indexA < 0 || indexA >= count)
                throw new ArgumentOutOfRangeException(nameof(indexA));
            if (indexB < 0 || indexB >= count)
                throw new ArgumentOutOfRangeException(nameof(indexB));
            
            // Equal indices are a valid no-op rather than an error.
            if (indexA != indexB)
            {
                var tempItem = list[indexA];
                list[indexA] = list[indexB];
                list[indexB] = tempItem;
            }
        }
    }
}
