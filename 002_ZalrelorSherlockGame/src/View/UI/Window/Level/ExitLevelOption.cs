namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Варианты ответов.
    /// </summary>
    public enum ExitLevelOption : byte
    {
        /// <summary>
        /// Нет ответа (окно закрыто без выбора пользователем варианта).
        /// </summary>
        None = 0,

        /// <summary>
        /// Продолжить.
        /// </summary>
        Continue = 1,

        /// <summary>
        /// Выход.
        /// </summary>
        Exit = 2
    }
}
