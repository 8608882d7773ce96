namespace Zalrelor.Sherlock.Game.Model.Data
{
    /// <summary>
    /// Данные: a plain record passed between the services and the models.
    /// </summary>
    public interface IData
    {
    }
}
