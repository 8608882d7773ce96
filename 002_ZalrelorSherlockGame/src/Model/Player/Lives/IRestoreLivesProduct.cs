using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Model.Player.Lives
{
    /// <summary>
    /// Товар восстановления жизней.
    /// </summary>
    public interface IRestoreLivesProduct : IProduct
    {
    }
}
