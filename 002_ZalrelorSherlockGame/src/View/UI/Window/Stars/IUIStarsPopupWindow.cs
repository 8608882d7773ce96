namespace Zalrelor.Sherlock.Game.View.UI.Window.Stars
{
    /// <summary>
    /// Всплывающее окно со звездами.
    /// </summary>
    public interface IUIStarsPopupWindow : IUIWindow<object>
    {
    }
}
