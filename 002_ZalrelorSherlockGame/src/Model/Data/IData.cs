namespace Zalrelor.Sherlock.Game.Model.Data
{
    /// <summary>
    /// Data: a plain record passed between the services and the models.
    /// </summary>
    public interface IData
    {
    }
}
