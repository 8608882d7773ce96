namespace Zalrelor.Sherlock.Game.View.UI
{
    /// <summary>
    /// Представление ui на сцене.
    /// </summary>
    public interface IUIComponentView : IView
    {
    }
}
