using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Window.RateApp
{
    /// <summary>
    /// Интерфейс компонента звезды для рейтинга.
    /// </summary>
    public interface IUIRateAppStar
    {
        /// <summary>
        /// Fires when this star is clicked.
        /// </summary>
        ITrigger starClickTrigger { get; }

        /// <summary>
        /// Индикатор выбора звезды.
        /// </summary>
        IDisplayBehaviour selectedStarDisplay { get; }
    }
}
