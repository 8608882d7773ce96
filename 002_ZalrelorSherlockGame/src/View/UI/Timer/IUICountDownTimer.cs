using Zalrelor.Sherlock.Game.Model.Timer;

namespace Zalrelor.Sherlock.Game.View.UI.Timer
{
    /// <summary>
    /// Таймер обратного отсчета.
    /// </summary>
    public interface IUICountDownTimer : IUIComponent
    {
        /// <summary>
        /// Источник данных.
        /// </summary>
        ITimerValue source { get; set; }
    }
}
