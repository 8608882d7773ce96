namespace Zalrelor.Sherlock.Game.Model.User
{
    /// <summary>
    /// Модель игрока.
    /// </summary>
    public abstract class User : Model, IUser
    {
    }
}
