using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Stars
{
    /// <summary>
    /// Интерфейс окна с предложением сыграть чтобы получить звезды.
    /// </summary>
    public interface IUINotEnoughStarsWindow : IUIWindow<object>
    {
        /// <summary>
        /// Trigger for the button that starts play.
        /// </summary>
        ITrigger playTrigger { get; }
    }
}
