namespace Zalrelor.Sherlock.Game.Model.Application
{
    /// <summary>
    /// Тип запуска приложения.
    /// </summary>
    public enum ApplicationRunType
    {
        /// <summary>
        /// None is the default value, meaning the run type has not been decided yet.
        /// </summary>
        None,
        /// <summary>
        /// Первый.
        /// </summary>
        First,
        /// <summary>
        /// Повторный.
        /// </summary>
        Return
    }
}
