using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    /// <summary>
    /// Состояния окна покупки ходов.
    /// </summary>
    [Flags]
    public enum AddMovesWindowState
    {
        /// <summary>
        /// Flags, powers of two. None (0) means no layout state.
        /// </summary>
        None = 0,
        WithoutBoosters = 1,
        OneBooster = 2,
        TwoBoosters = 4
    }
}
