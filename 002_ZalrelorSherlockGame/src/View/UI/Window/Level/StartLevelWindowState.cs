using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Состояния окна перед стартом уровня.
    /// </summary>
    [Flags]
    public enum StartLevelWindowState
    {
        /// <summary>
        /// Flags, powers of two. None (0) means no launch mode.
        /// </summary>
        None = 0,

        /// <summary>
        /// Обычный запуск.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Повтор.
        /// </summary>
        Replay = 2,

        /// <summary>
        /// Повторная попытка (бесконечные сердца).
        /// </summary>
        ReplayWithUnlimLives = 4
    }
}
