using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Model.Player.Lives
{
    /// <summary>
    /// Товар безлимитных жизней.
    /// </summary>
    public interface IUnlimitedLivesProduct : IProduct
    {
        /// <summary>
        /// Length of the unlimited-lives period, in seconds.
        /// </summary>
        uint timeSeconds { get; }
    }
}
