namespace Zalrelor.Sherlock.Game.View.UI
{
    /// <summary>
    /// Ui компонент на сцене, который поддерживает dispose.
    /// </summary>
    public interface IDisposableUIComponent : IUIComponent, IDisposableEntityBehaviour
    {
    }
}
