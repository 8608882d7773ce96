namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    /// <summary>
    /// Информация о тексте.
    /// </summary>
    public interface ITextInfo
    {
        /// <summary>
        /// Number of lines in the laid-out text.
        /// </summary>
        int lineCount { get; }
    }
}
