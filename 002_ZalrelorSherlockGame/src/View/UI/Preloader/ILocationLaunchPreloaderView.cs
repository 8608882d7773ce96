/*
 * Location launch preloader, set up from a player, optional comics and an optional coroutine
 * runner, exposing the key-point comic pages already shown.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Player;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    public interface ILocationLaunchPreloaderView : IInvestigationPreloaderView
    {
        void Setup(
            [NotNull] IPlayer player,
            [CanBeNull] IComics comics,
            [CanBeNull] ICoroutineRunner coroutineRunner,
            bool isLoading);

        /// <summary>
        /// Declared non-null, so callers need no null check.
        /// </summary>
        [NotNull]
        IModelList<IKeyPointComicsPage> showedPages { get; }
    }
}
