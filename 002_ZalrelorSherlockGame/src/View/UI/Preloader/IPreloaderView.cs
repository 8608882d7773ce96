namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// Экран загрузки.
    /// </summary>
    public interface IPreloaderView : IGroupView
    {
    }
}
