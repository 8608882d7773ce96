namespace Zalrelor.Sherlock.Game.Model.User
{
    /// <summary>
    /// Модель игрока.
    /// </summary>
    public interface IUser : IModel
    {
    }
}
