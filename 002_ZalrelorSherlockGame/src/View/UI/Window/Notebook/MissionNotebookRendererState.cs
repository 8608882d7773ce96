using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Состояние рендерера задания для системы.
    /// </summary>
    [Flags]
    public enum MissionNotebookRendererState
    {
        /// <summary>
        /// Flags, one bit per timer phase. None (0) means no state.
        /// </summary>
        None = 0,
        Simple = 1,
        TimerStart = 2,
        TimerProceed = 4,
        TimerComplete = 8
    }
}
