namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    /// <summary>
    /// Текст, представляющий счетчик.
    /// </summary>
    public interface IUICounterText : IUIText
    {
        /// <summary>
        /// Текущее значение.
        /// </summary>
        int counterValue { set; get; }

        /// <summary>
        /// Текущее значение в формате float.
        /// </summary>
        float floatCounterValue { set; get; }
    }
}
