using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Состояния окна конца уровня.
    /// </summary>
    [Flags]
    public enum EndLevelPopupState
    {
        /// <summary>
        /// Stages are single bits (1, 2, 4), so several can be combined in one value.
        /// </summary>
        None = 0,
        Stage1 = 1,
        Stage2 = 2,
        Stage3 = 4,
    }
}
