namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    /// <summary>
    /// Панель кнопок окна.
    /// </summary>
    public interface IUIWindowButtonPanel : IDisposableUIComponent
    {
    }
}
