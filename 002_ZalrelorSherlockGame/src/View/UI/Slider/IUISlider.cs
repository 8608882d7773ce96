namespace Zalrelor.Sherlock.Game.View.UI.Slider
{
    /// <summary>
    /// Элемент интерфейса - ползунок.
    /// </summary>
    public interface IUISlider : IUIComponent
    {
        /// <summary>
        /// Минимум
        /// </summary>
        float minValue { get; set; }

        /// <summary>
        /// Максимум
        /// </summary>
        float maxValue { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        float value { get; set; }
    }
}
