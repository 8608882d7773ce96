namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Асинхронная операция.
    /// </summary>
    public interface IAsyncOperation
    {
        bool isDone { get; }

        /// <summary>
        /// From 0 to 1.
        /// </summary>
        float progress { get; }

        int priority { get; set; }

        /// <summary>
        /// A loaded scene waits at 0.9 progress while this is false.
        /// </summary>
        bool isAllowSceneActivation { get; set; }
    }
}
