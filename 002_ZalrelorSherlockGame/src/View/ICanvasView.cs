using Zalrelor.Sherlock.Game.View.UI;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Предоставляет доступ к компонентам для работы слоями.
    /// Изначально не отображается и не отслеживает события нажатия.
    /// </summary>
    public interface ICanvasView : IUIComponentView, IView
    {
        /// <summary>
        /// Canvas size, read-only; callers lay out layers against it.
        /// </summary>
        float width { get; }
        float height { get; }
    }
}
