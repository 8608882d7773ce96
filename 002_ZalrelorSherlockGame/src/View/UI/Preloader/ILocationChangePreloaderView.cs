namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// Экран загрузки при смене локации.
    /// </summary>
    public interface ILocationChangePreloaderView : IPreloaderView
    {
    }
}
