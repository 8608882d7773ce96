namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// Экран загрузки с индикатором прогресса.
    /// </summary>
    public interface IPreloaderWithProgressView : IPreloaderView
    {
        /// <summary>
        /// Прогресс загрузки от 0 до 1.
        /// </summary>
        float progress { get; set; }
    }
}
