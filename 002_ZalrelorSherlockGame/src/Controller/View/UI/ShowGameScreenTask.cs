/*
 * Switches the display to the gameplay screen on top of the shared ChangeScreenTask flow. Setup
 * must be called first: it stores the background asset and game parameters, then passes the scene
 * view and camera to the base Setup. The prepare task reads those stored values to load goal
 * icons, booster icons, the bonus icon and the background sprite. PrepareChangeScreen turns on the
 * playfield and fills the game panel and bonus views from the same parameters. Dispose releases
 * every stored reference after the base has disposed.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    public class ShowGameScreenTask : ChangeScreenTask
    {
        /// <summary>
        /// Background asset for the level, stored by Setup and resolved into a sprite resource in
        /// CreatePrepareTask.
        /// </summary>
        private IGameBackgroundAsset _asset;

        private IResourceController _resourceController;

        private IGameView _gameView;

        /// <summary>
        /// Level data: goals, boosters, moves, level number and bonus. Both overrides read it, so
        /// it must be set through Setup before the base flow runs them.
        /// </summary>
        private IGameParams _gameParams;

        private ICommonTaskFactory _commonTaskFactory;

        private IUIAnimationFactory _uiAnimationFactory;

        /// <summary>
        /// Contains logics of LocationScreen show.
        /// </summary>
        public ShowGameScreenTask(
            [NotNull] IUIController uiController,
            [NotNull] ITimeController timeController,
            [NotNull] IAudioController audioController,
            [NotNull] IResourceController resourceController,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IUIAnimationFactory uiAnimationFactory,
            [NotNull] IGameView gameView,
            [NotNull] IGameCamera gameCamera)
            : base(
                uiController,
                timeController,
                audioController,
                gameView,
                gameCamera)
        {
            // gameView is also passed to the base, but it is checked here because this class
            // stores and uses it directly.
            if (resourceController == null) { throw new ArgumentNullException("resourceController"); }
            if (commonTaskFactory == null) { throw new ArgumentNullException("commonTaskFactory"); }
            if (uiAnimationFactory == null) { throw new ArgumentNullException("uiAnimationFactory"); }
            if (gameView == null) { throw new ArgumentNullException("gameView"); }

            _gameView = gameView;
            _resourceController = resourceController;
            _commonTaskFactory = commonTaskFactory;
            _uiAnimationFactory = uiAnimationFactory;
        }

        protected override Diagnostic.Logging.LogSection defaultLogSection
        {
            get { return Diagnostic.Logging.LogSection.UI; }
        }

        public void Setup(
            [NotNull] IGameBackgroundAsset asset,
            [NotNull] ISceneView sceneView,
            [NotNull] ICameraDisplay locationCamera,
            [NotNull] IGameParams gameParams)
        {
            if (asset == null) { throw new ArgumentNullException("asset"); }
            if (gameParams == null) { throw new ArgumentNullException("gameParams"); }

            _asset = asset;
            _gameParams = gameParams;

            // Passing true as the third argument is fixed for this screen. Any Setup overload a
            // caller uses instead would leave _asset and _gameParams unset.
            this.Setup(sceneView, locationCamera, true);
        }

        protected override ITask<object> CreatePrepareTask()
        {
            // Copied to a local once, so every loader below is built from the same parameter
            // object.
            var gameParams = _gameParams;

            // Icon loaders.
            var iconLoaderFactory = _resourceController.iconLoaderFactory;

            var goalIconLoader = iconLoaderFactory.CreateGoalIconsLoader(gameParams.goals);
            var boosterIconLoader = iconLoaderFactory.CreateBoosterIconsLoader(gameParams.activeBoosters);

            // Resource loaders.
            var rc = _resourceController;

            // When the level has no accumulative bonus, the null-conditional passes a null
            // resource to the loader factory instead of throwing.
            var accumulativeBonusIconLoader = rc.CreateResourceLoader<ISprite>(gameParams.accumulativeBonus?.iconRes);

            var background = _gameView.sceneBackground;
            // The assignment inside the argument gives the scene background view the resolved
            // sprite resource, and the loader is built for that same resource. The view then
            // refers to exactly what gets loaded.
            var backgroundLoader = rc.CreateResourceLoader<ISprite>(background.resource = rc.GetResource<ISprite>(
                _asset));

            // The four loaders are chained with Sequentially in the order goal icons, booster
            // icons, bonus icon, background. The chained task is what the base waits on before
            // changing the screen.
            return goalIconLoader
                .Sequentially(boosterIconLoader)
                .Sequentially(accumulativeBonusIconLoader)
                .Sequentially(backgroundLoader);
        }

        protected override void PrepareChangeScreen()
        {
            var gameParams = _gameParams;
            var goals = gameParams.goals;

            // Every step of the UI view chain may be missing. A missing panel is skipped below
            // rather than failing the screen change.
            var locationScreenUiView = this.uiView?.locationScreen;
            var gamePanelView = locationScreenUiView?.gameUiView?.gamePanelView;
            var accumulativeBonusView = locationScreenUiView?.gameUiView?.accumulativeBonusView;

            var fieldView = _gameView.fieldView;

            // The field background is activated first, then the field itself, so the field does
            // not appear without its background.
            fieldView.background.SetActive(true);
            fieldView.SetActive(true);

            // The panel receives the UI controller along with moves count and level number, so it
            // can call back into the UI.
            if (gamePanelView != null)
                gamePanelView.Setup(goals, gameParams.activeBoosters, _uiController,
                    gameParams.movesCount, gameParams.levelNum);

            if (accumulativeBonusView != null)
                accumulativeBonusView.Setup(_commonTaskFactory, _uiAnimationFactory, gameParams.accumulativeBonus);
        }

        protected override void DoManagedDispose()
        {
            // The base disposes first, because it may still use these references. Only after that
            // are they cleared.
            base.DoManagedDispose();

            _asset = null;
            _gameView = null;
            _gameParams = null;
            _resourceController = null;
            _commonTaskFactory = null;
            _uiAnimationFactory = null;
        }
    }
}
