namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    /// <summary>
    /// Состояние иконки прогресса системы.
    /// </summary>
    public enum UINotebookProgressIconState
    {
        /// <summary>
        /// Not marked Flags, so values are meant to be used one at a time.
        /// </summary>
        None = 0,
        NotCompleted = 1,
        Completed = 2
    }
}
