using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Tutorial
{
    /// <summary>
    /// Состояния окна обучения.
    /// </summary>
    [Flags]
    public enum TutorialWindowState
    {
        /// <summary>
        /// Flags, powers of two. None (0) sets no skip state.
        /// </summary>
        None = 0,
        CanSkip = 1,
        CanNotSkip = 2
    }
}
