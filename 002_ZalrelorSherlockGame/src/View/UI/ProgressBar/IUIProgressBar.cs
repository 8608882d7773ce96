namespace Zalrelor.Sherlock.Game.View.UI.ProgressBar
{
    /// <summary>
    /// Индикатор прогресса на слайдере.
    /// </summary>
    public interface IUIProgressBar : IUIProgress
    {
    }
}
