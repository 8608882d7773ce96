using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Input
{
    /// <summary>
    /// Состояние окна ввода имени.
    /// </summary>
    [Flags]
    public enum InputNameWindowState
    {
        /// <summary>
        /// Flag values, powers of two. None (0) means no state is set.
        /// </summary>
        None = 0,
        Normal = 1,
        Cancellable = 2
    }
}
