namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    /// <summary>
    /// Обложка для видео
    /// </summary>
    public interface IVideoCover : IUIComponent
    {
        /// <summary>
        /// Показывает обложку
        /// </summary>
        new void Show();

        /// <summary>
        /// Скрывает обложку
        /// </summary>
        new void Hide();
    }
}
