namespace Zalrelor.Sherlock.Game.Model.Remote
{
    /// <summary>
    /// Коллекция моделей, получаемых из сети.
    /// </summary>
    public interface IRemoteModelList<TItem> : IModelList<TItem>, IRemoteModel
    {
    }
}
