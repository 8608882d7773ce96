namespace Zalrelor.Sherlock.Game.Model.Remote
{
    /// <summary>
    /// Состояние загрузки удаленной модели.
    /// </summary>
    public enum RemoteModelLoadState : int
    {
        /// <summary>
        /// None means a load has never been requested.
        /// </summary>
        None = 0,
        Loading = 1,
        Loaded = 2,
        LoadFailed = 3
    }
}
