using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Состояния кнопки системы.
    /// </summary>
    [Flags]
    public enum UINotebookButtonState
    {
        /// <summary>
        /// Flags, powers of two. None (0) means no state.
        /// </summary>
        None = 0,
        NotViewed = 1,
        Viewed = 2
    }
}
