/*
 * Lives offer window contract: Setup takes the player's lives and a restore product, with the
 * unlimited-lives product allowed to be null. The restore and unlim triggers expose the two
 * choices.
 */
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Lives
{
    /// <summary>
    /// Интерфейс окна с предложением сердец.
    /// </summary>
    public interface IUILivesWindow : IUIStoreWindow<object>
    {
        ITrigger restoreTrigger { get; }

        ITrigger unlimTrigger { get; }

        void Setup([NotNull] IPlayerLives playerLives, [NotNull] IRestoreLivesProduct restoreLivesProduct,
            [CanBeNull] IUnlimitedLivesProduct unlimitedLivesProduct);
    }
}
