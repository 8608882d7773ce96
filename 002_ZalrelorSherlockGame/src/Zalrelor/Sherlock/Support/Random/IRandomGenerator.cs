namespace Zalrelor.Sherlock.Support.Random
{
    public interface IRandomGenerator
    {
        /// <summary>
        /// The seed lets a sequence be reproduced when replayed with the same value.
        /// </summary>
        int seed { get; }

        /// <summary>
        /// Возвращает случайное значение из диапазона.
        /// </summary>
        /// <param name="minValue">The inclusive lower bound of the random number
        /// returned.</param>
        /// <param name="maxValue">The exclusive upper bound of the random number
        /// returned.</param>
        /// <exception cref="System.ArgumentException"><para><paramref name="maxValue"/> is less than <paramref name="minValue"/>.</para></exception>
        int Next(int minValue, int maxValue);
    }
}
