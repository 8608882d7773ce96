namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Асинхронная операция.
    /// </summary>
    public interface IAsyncOperation
    {
        bool isDone { get; }
    }
}
