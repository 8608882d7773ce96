namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    /// <summary>
    /// Элемент, который показывается в одном из состояний переключателя.
    /// </summary>
    public interface IToggleStateBehaviour : IDisposableUIComponent
    {
    }
}
