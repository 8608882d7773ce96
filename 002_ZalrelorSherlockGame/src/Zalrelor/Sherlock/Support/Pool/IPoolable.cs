namespace Zalrelor.Sherlock.Support.Pool
{
    /// <summary>
    /// Интерфейс поддержки пуллинга.
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// Сброс в момент возвращения в пул.
        /// </summary>
        void DoReset();
    }
}
