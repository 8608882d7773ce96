using System;
using Zalrelor.Sherlock.Game.View.UI.Button;

namespace Zalrelor.Sherlock.Game.View.UI.Window.RateApp
{
    /// <summary>
    /// Интерфейс окна запроса оценки приложения.
    /// </summary>
    public interface IUIRateAppWindow : IUIWindow<object>
    {
        /// <summary>
        /// Confirm button of the rating window.
        /// </summary>
        IUIButton okButton { get; }
        /// <summary>
        /// Raised with the rating chosen by the player as an int.
        /// </summary>
        event Action<int> rateEvent;
    }
}
