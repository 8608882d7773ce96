using Zalrelor.Sherlock.Game.View.UI.Animation;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    /// <summary>
    /// Затенение UI
    /// </summary>
    public interface IUICover : IUIComponent
    {
        /// <summary>
        /// Режим вывода затенения
        /// </summary>
        CoverMode mode { get; set; }

        /// <summary>
        /// Компонент, отвечающий за появление и исчезание UI
        /// </summary>
        ITransformComponent transformComponent { get; }

        /// <summary>
        /// Показывает компонент
        /// </summary>
        void Show();

        /// <summary>
        /// Скрывает компонент
        /// </summary>
        void Hide();
    }
}
