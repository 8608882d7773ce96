using Zalrelor.Sherlock.Game.View.UI.Control;

namespace Zalrelor.Sherlock.Game.View.UI.TabBar
{
    /// <summary>
    /// Кнопка вкладки.
    /// </summary>
    public interface IUITabButton : IUIToggle
    {
    }
}
