namespace Zalrelor.Sherlock.Game.Service.SQLite
{
    /// <summary>
    /// Stage of a service task that failed, used as its error code.
    /// </summary>
    public enum TaskStage
    {
        loadData = 1,
        writeData = 2
    }
}
