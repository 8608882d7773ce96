/*
 * Declares the factory for UI tasks: translation, location time, chapter title, game and location
 * screens, launch screens, the new-mission hint, the stars popup, covers and a mission sequence.
 * Most methods return an ITask<object>. The launch-screen methods return IShowLaunchScreenTask,
 * and the mission method returns a task sequence.
 */
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Hint.Mission;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    public interface IUITaskFactory : IFactory
    {
        [NotNull]
        ITask<object> CreateTranslate();
        [NotNull]
        ITask<object> CreateShowLocationTime([NotNull] ILocationInfo locationInfo);
        [NotNull]
        ITask<object> CreateShowChapterTitle([NotNull] IChapter chapter);
        [NotNull]
        ITask<object> CreateShowGameTask([NotNull] IGameBackgroundAsset asset, [NotNull] IGameParams gameParams);
        [NotNull]
        ITask<object> CreateShowLocationTask();
        /// <summary>
        /// Both launch-screen methods take a non-null IComics and return IShowLaunchScreenTask.
        /// </summary>
        [NotNull]
        IShowLaunchScreenTask CreateShowInvestigationLaunchScreen([NotNull] IComics comics);
        [NotNull]
        IShowLaunchScreenTask CreateShowLocationLaunchScreen([NotNull] IComics comics);
        [NotNull]
        ITask<object> CreateShowMainLaunchScreen();
        /// <summary>
        /// chapter has no NotNull, unlike mission and hint.
        /// </summary>
        [NotNull]
        ITask<object> CreateShowNewMissionHint([NotNull] IMission mission, IChapter chapter, [NotNull] IUINewMissionHint hint);
        /// <summary>
        /// window carries no NotNull annotation.
        /// </summary>
        [NotNull]
        ITask<object> CreateShowStarsPopupWindow(IUIStarsPopupWindow window);
        [NotNull]
        ITaskSequence<object> CreateShowMissionSequence();
        [NotNull]
        ITask<object> CreateHideCoverTask([NotNull] IUICover cover);
        /// <summary>
        /// mode picks a CoverMode; the hide task takes only the cover.
        /// </summary>
        [NotNull]
        ITask<object> CreateShowCoverTask([NotNull] IUICover cover, CoverMode mode);
    }
}
