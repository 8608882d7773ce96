namespace Zalrelor.Sherlock.Game.View.UI.TabBar
{
    /// <summary>
    /// Содержимое вкладки.
    /// </summary>
    public interface IUITabContent : IDisposableUIComponent
    {
    }
}
