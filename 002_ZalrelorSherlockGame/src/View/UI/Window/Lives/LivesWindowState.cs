using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Lives
{
    /// <summary>
    /// Состояние окна.
    /// </summary>
    [Flags]
    public enum LivesWindowState
    {
        /// <summary>
        /// Flags, one bit per state (1, 2, 4, 8). None (0) sets no state.
        /// </summary>
        None = 0,

        /// <summary>
        /// Нет бесконечных жизней и полных жизней.
        /// </summary>
        Empty = 1,

        /// <summary>
        /// Нет бесконечных жизней, но не все жизни востановлены.
        /// </summary>
        More = 2,

        /// <summary>
        /// Есть бесконечные жизни, но не все жизни востановлены.
        /// </summary>
        Unlim = 4,

        /// <summary>
        /// Все жизности заполнены.
        /// </summary>
        Full = 8
    }
}
