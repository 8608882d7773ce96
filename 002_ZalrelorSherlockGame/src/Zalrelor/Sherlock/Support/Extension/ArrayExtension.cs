using System;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class ArrayExtension
    {
        private static IRandomGenerator _randomGenerator;
        /// <summary>
        /// Lazily created shared generator used when Shuffle receives none.
        /// </summary>
        private static IRandomGenerator rndGenerator
        {
            get
            {
                return _randomGenerator ?? (_randomGenerator = new RandomGenerator());
            }
        }

        public static T[] Concat<T>(this T[] array, params T[] append)
        {
            int currentLength = array.Length;
            T[] result = new T[currentLength + append.Length];
            array.CopyTo(result, 0);
            append.CopyTo(result, currentLength);
            return result;
        }


        /// <summary>
        /// Проверяет наличие элемента со значением <see cref="value"/> в массиве.
        /// </summary>
        public static bool Contains<T>(this T[] array, T value)
        {
            return Array.IndexOf(array, value) != -1;
        }

        public static string GetStringRepresentation<T>(this T[] array)
        {
            return array.GetStringRepresentationSimple();
        }

        /// <summary>
        /// Возвращает копию массива, элементы которого перемешаны случайным образом.
        /// </summary>
        public static T[] Shuffle<T>(this T[] array, IRandomGenerator randomGenerator = null)
        {
            var rndGen = randomGenerator ?? rndGenerator;
            int length = array.Length;
            T[] result = new T[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = array[i];
                int j = rndGen.Next(i + 1);
                T t = result[j];
                result[j] = result[i];
                result[i] = t;
            }
            return result;
        }

        /// <summary>
        /// Возвращает копию массива, где элемент с индексом <see cref="index"/>
        /// заменен на значение <see cref="replacement"/>.
        /// </summary>
        /// <param name="array">Источник.</param>
        /// <param name="index">Индекс для замены.</param>
        /// <param name="replacement">Значение для замены.</param>
        /// <returns>Новый массив</returns>
        [NotNull]
        public static T[] ReplaceAt<T>([NotNull] this T[] array, uint index, T replacement)
        {
            // Index is uint, so only the upper bound needs checking.
            if (array == null) throw new ArgumentNullException(nameof(array));

            var sourceLength = array.Length;
            if (index >= sourceLength) throw new ArgumentOutOfRangeException(
                nameof(index), index, $"Index must be less than array length ({sourceLength}).");

            var result = new T[sourceLength];
            array.CopyTo(result, 0);
            result[index] = replacement;
            return result;
        }

        /// <summary>
        /// Возвращает новый массив, содержащий элементы массива <see cref="array"/>
        /// начиная с индекса <see cref="index"/>.
        /// </summary>
        /// <param name="array">Массив.</param>
        /// <param name="index">Индукс начала подмассива.</param>
        /// <returns>Подмассив.</returns>
        [NotNull]
        public static T[] SubArray<T>([NotNull] this T[] array, uint index)
        {
            // An index equal to the length is allowed and yields an empty array; array is not
            // null-checked here.
            var sourceLength = array.Length;
            if (index > sourceLength) throw new ArgumentOutOfRangeException(
                nameof(index), index, $"Index should not be greater than or equal to array length ({sourceLength}).");

            if (index == sourceLength) return new T[0];

            var length = sourceLength - index;
            var newArray = new T[length];
            Array.Copy(array, index, newArray, 0, length);
            return newArray;
        }
    }
}
