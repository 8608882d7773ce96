using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Random
{
    public interface IProbabilitySet
    {
        /// <summary>
        /// Возвращает индекс в наборе вероятности.
        /// </summary>
        int GetEventIndex([NotNull] IRandomGenerator randomGenerator);
    }
}
