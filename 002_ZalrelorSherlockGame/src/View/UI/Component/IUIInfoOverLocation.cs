namespace Zalrelor.Sherlock.Game.View.UI.Component
{
    /// <summary>
    /// Надпись, которая ненадолго показывается поверх локации.
    /// </summary>
    public interface IUIInfoOverLocation : IDisposableUIComponent, IAlphaObject
    {
    }
}
