namespace Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker
{
    /// <summary>
    /// Заливка индикатора таймера на локации: ее положение и размер задают прогресс.
    /// </summary>
    public interface IUILocationTimerMarkerFillProgress : IDisposableUIComponent, ISizeObject
    {
    }
}
