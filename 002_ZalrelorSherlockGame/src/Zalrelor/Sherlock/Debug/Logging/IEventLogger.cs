namespace Zalrelor.Sherlock.Debug.Logging
{
    /// <summary>
    /// Records the entity events of the game contexts.
    /// </summary>
    public interface IEventLogger
    {
    }
}
