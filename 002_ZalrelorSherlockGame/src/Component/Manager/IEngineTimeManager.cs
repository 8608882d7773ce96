namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер времени.</summary>
    public interface IEngineTimeManager
    {
        /// <summary>Дельта времени с прошлого обновления в секундах.</summary>
        float deltaTimeSeconds { get; }
    }
}
