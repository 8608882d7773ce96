/*
 * Builds the UI tasks the game runs, such as location time, chapter titles, screens, launch
 * screens, hints, popups and covers. Some tasks are built with new from services resolved out of
 * the dependency injection container. Others are resolved from the container themselves and then
 * given their per-call data through Setup before being returned. The game and location screen
 * tasks also need the scene view, and they throw InvalidOperationException when it is missing.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Hint.Mission;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
	/// <summary>
	/// Фабрика для создания задач обработки UI.
	/// </summary>
	public class UITaskFactory : FactoryByDependencyInjection, IUITaskFactory
	{
		/// <summary>
		/// Services are looked up through Resolve inside each Create method, so they are fetched
		/// when a task is requested, not when the factory is built.
		/// </summary>
		public UITaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
		{
		}

		public ITask<object> CreateTranslate()
		{
			return new UITranslateTask(Resolve<IUIController>());
		}

		public ITask<object> CreateShowLocationTime([NotNull] ILocationInfo locationInfo)
		{
			// The argument is checked before anything is resolved, so a null locationInfo throws
			// ArgumentNullException without touching the container.
			if (locationInfo == null) throw new ArgumentNullException(nameof(locationInfo));

			return new ShowLocationTimeTask(
				Resolve<IUIController>(),
				Resolve<IAudioController>(),
				Resolve<IAnimationFactory>(),
				Resolve<ICoroutineRunner>(),
				Resolve<IAsyncManager>(),
				locationInfo);
		}

		public ITask<object> CreateShowChapterTitle(IChapter chapter)
		{
			if (chapter == null) throw new ArgumentNullException(nameof(chapter));

			return new ShowChapterTitleTask(
				Resolve<IUIController>(),
				Resolve<IAudioController>(),
				Resolve<IAnimationFactory>(),
				Resolve<ICoroutineRunner>(),
				Resolve<IAsyncManager>(),
				chapter);
		}

		public ITask<object> CreateShowGameTask(IGameBackgroundAsset asset, IGameParams gameParams)
		{
			if (asset == null) throw new ArgumentNullException(nameof(asset));
			if (gameParams == null) throw new ArgumentNullException(nameof(gameParams));

			// The scene view is fetched first, so a missing view throws before any task is
			// resolved; its locationCamera goes to Setup alongside the view itself.
			var sceneView = RequireSceneView();

			// The task comes from the container rather than from new, so its own dependencies are
			// injected there, and Setup then supplies the data for this call.
			var task = Resolve<ShowGameScreenTask>();

			task.Setup(asset, sceneView, sceneView.locationCamera, gameParams);

			return task;
		}

		public ITask<object> CreateShowLocationTask()
		{
			var sceneView = RequireSceneView();

			var task = Resolve<ShowLocationScreenTask>();

			task.Setup(sceneView, sceneView.locationCamera);

			return task;
		}

		public IShowLaunchScreenTask CreateShowInvestigationLaunchScreen(IComics comics)
		{
			var task = Resolve<ShowInvestigationLaunchScreenTask>();
			task.Setup(comics);

			return task;
		}

		public IShowLaunchScreenTask CreateShowLocationLaunchScreen(IComics comics)
		{
			var task = Resolve<ShowLocationLaunchScreenTask>();
			task.Setup(comics);

			return task;
		}

		public ITask<object> CreateShowMainLaunchScreen()
		{
			var task = Resolve<ShowMainLaunchScreenTask>();
			task.Setup();

			return task;
		}

		public ITask<object> CreateShowNewMissionHint(IMission mission, IChapter chapter, IUINewMissionHint hint)
		{
			if (mission == null) throw new ArgumentNullException(nameof(mission));
			if (chapter == null) throw new ArgumentNullException(nameof(chapter));

			// The fully qualified name selects the ShowNewMissionHintTask in the Investigation
			// controller namespace.
			var task = Resolve<Zalrelor.Sherlock.Game.Controller.Investigation.ShowNewMissionHintTask>();

			task.Setup(hint, mission, chapter);

			return task;
		}

		public ITask<object> CreateShowStarsPopupWindow(IUIStarsPopupWindow window)
		{
			var task = Resolve<ShowStarsPopupWindowTask>();

			task.Setup(window);

			return task;
		}

		public ITask<object> CreateHideCoverTask(IUICover cover)
		{
			// Cover tasks receive everything through their constructor, so no Setup call follows.
			return new HideCoverTask(Resolve<IUIController>(), Resolve<IUIAnimationFactory>(), cover);
		}

		public ITask<object> CreateShowCoverTask(IUICover cover, CoverMode mode)
		{
			return new ShowCoverTask(Resolve<IUIController>(), Resolve<IUIAnimationFactory>(), cover, mode);
		}

		public ITaskSequence<object> CreateShowMissionSequence()
		{
			// A fresh TaskSequence is constructed with no arguments on every call.
			return new TaskSequence();
		}

		/// <summary>
		/// The factory declares no fields of its own, so there is nothing here to release.
		/// </summary>
		protected override void DoManagedDispose()
		{
		}

		private Zalrelor.Sherlock.Game.View.Scene.ISceneView RequireSceneView()
		{
			// The view is read from the scene view controller at call time, so while it is unset,
			// CreateShowGameTask and CreateShowLocationTask throw InvalidOperationException.
			var sceneView = Resolve<Zalrelor.Sherlock.Game.Controller.View.Scene.ISceneViewController>().view;
			if (sceneView == null) throw new InvalidOperationException("SceneView not found!");

			return sceneView;
		}
	}
}
