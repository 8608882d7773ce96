namespace Zalrelor.Sherlock.Game.View.UI.Component
{
    /// <summary>
    /// Счетчик, который показывает число или знак бесконечности.
    /// </summary>
    public interface IUIInfinityCounter : IDisposableUIComponent, IInfinityCounter
    {
    }
}
