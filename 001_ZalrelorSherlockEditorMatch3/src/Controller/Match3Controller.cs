/*
 * Builds a dependency container in which the Match3 classes replace the game's bindings of the
 * same interfaces. It then creates the engine managers as new GameObjects and binds them, together
 * with the settings and the scene's camera and game view. Next it sets up the controllers one by
 * one with shared instances. Setup ends by starting a task sequence that loads the texts, options
 * and assets and then plays the level. The result reaches playResult through a callback, so Setup
 * can return while the sequence still runs, and disposal interrupts a sequence that is still
 * executing.
 */
using System;
using Zalrelor.Sherlock.Editor.Match3.Component;
using Zalrelor.Sherlock.Editor.Match3.Component.Manager.Time;
using Zalrelor.Sherlock.Editor.Match3.Controller.Analytics;
using Zalrelor.Sherlock.Editor.Match3.Controller.Analytics.Event;
using Zalrelor.Sherlock.Editor.Match3.Factory;
using Zalrelor.Sherlock.Editor.Match3.Service;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Hint;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Prefab;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Support.Pool;
using Zalrelor.Sherlock.Debug;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// Plays the current level of the editor scene with the game's own gameplay classes. Windows,
    /// services, analytics and the player are the Match3 stand-ins, and the goals window succeeds
    /// at once. The scene must hold the game's InitReferenceProvider and a SceneView.
    /// </summary>
    public class Match3Controller : Match3ControllerBase, IMatch3Controller<Match3Settings>
    {
        /// <summary>
        /// The running start sequence, kept so that disposal can interrupt it; null before Setup
        /// and again after disposal.
        /// </summary>
        private ITask<object> _playTask;

        /// <summary>
        /// The result of the level's start (the texts, options, assets and level data loaded, the
        /// level started), or null while it runs; a level that can't be played fails it with its error.
        /// </summary>
        public ITaskResult<ITask<object>, object> playResult { get; private set; }

        /// <summary>
        /// A null settings argument becomes a default Match3Settings, which is then bound in the
        /// container and read for the level number; Setup is the one place that creates the
        /// managers and starts the play sequence.
        /// </summary>
        public void Setup(Match3Settings settings = null)
        {
            var initReference = EntityBehaviourUtil.GetEntityBehaviour<InitReferenceProvider>();
            if (initReference == null)
            {
                // Thrown before any GameObject or container is made, so a scene without the
                // provider leaves nothing behind from this call.
                throw new InvalidOperationException("The scene has no InitReferenceProvider");
            }

            // As the application does, an installed logger is kept; else the log goes to Unity's console.
            if (ULog.GetLogger() == null)
            {
                ULog.SetLogger(new DebugLogger());
            }

            // Each replacement takes the place of the game's binding of the same interface.
            var container = new Match3DependencyContainer();
            // All replacements are made on the fresh container before it is handed to
            // SetupContainers in the dependency injection step below.
            container.ReplaceSingleton<IAnalyticsEventDispatcher, Match3AnalyticsEventDispatcher>();
            container.ReplaceSingleton<IAnalyticsController, Match3AnalyticsController>();
            container.ReplaceSingleton<IWindowController, Match3WindowController>();
            container.ReplaceSingleton<IPlayerController, Match3PlayerController>();
            container.ReplaceSingleton<IGameViewController, Match3GameViewController>();
            container.ReplaceSingleton<IGameService, Match3GameService>();
            container.ReplaceSingleton<IInfoService, Match3InfoService>();
            container.ReplaceSingleton<IAnimationTimeProvider, Match3FixedAnimationTimeProvider>();
            container.ReplaceSingleton<IGameplayFactory, Match3GameplayFactory>();
            container.ReplaceSingleton<IGameSystemFactory, Match3GameSystemFactory>();
            container.ReplaceSingleton<IGameTaskFactory, Match3GameTaskFactory>();
            container.ReplaceSingleton<IGameUIController, Match3GameUIController>();
            // With Match3GameFinisher, a finished level is logged with its reason, moves and bonus
            // coins and handed an empty prize list.
            container.ReplaceSingleton<IGameFinisher, Match3GameFinisher>();

            // The engine managers are made as AppInitComponent makes them.
            var updateManager = new GameObject("UpdateManager").AddComponent<UnityUpdateManager>();
            // Each manager lives on its own new GameObject. These instances, not container-made
            // ones, are bound below by interface and also passed straight to SetupControllers.
            var timeManager = new GameObject("TimeManager").AddComponent<UnityTimeManager>();
            var coroutineRunner = new GameObject("CoroutineInvoker").AddComponent<CoroutineRunnerComponent>();
            var audioManager = new GameObject("AudioManager").AddComponent<UnityAudioManager>();
            var videoManager = new GameObject("VideoManager").AddComponent<UnityVideoManager>();
            var stateManager = new GameObject("AppStateManager").AddComponent<UnityApplicationStateManager>();

            // Defaulted only after the managers exist; this same instance is bound three lines
            // down.
            settings = settings ?? new Match3Settings();
            var dependencyInjection = new DependencyInjectionComponent();
            // The container goes to the component before any BindTo, and SetupDependencies comes
            // only after the last BindTo, so the managers, settings, camera and game view are all
            // bound by the time dependencies are set up.
            dependencyInjection.SetupContainers(container);
            container.BindTo(settings);
            container.BindTo<IUpdateManager>(updateManager);
            container.BindTo<ITimeManager>(timeManager);
            container.BindTo<ICoroutineRunner>(coroutineRunner);
            container.BindTo<IAudioManager>(audioManager);
            container.BindTo<IVideoManager>(videoManager);
            container.BindTo<IApplicationStateManager>(stateManager);
            container.BindTo<IGameCamera>(initReference.gameCamera);
            container.BindTo<IGameView>(initReference.gameView);
            dependencyInjection.SetupDependencies();
            // Hands the prepared dependency injection component to the base class.
            DoSetup(dependencyInjection);

            // The controllers are set up before the player's level is written and before the start
            // tasks are created from the resolved application task factory.
            SetupControllers(container, initReference, updateManager, timeManager, audioManager, coroutineRunner);

            // The game plays the level after the player's.
            container.Resolve<IPlayerController>().current.level = settings.level - 1;
            // The texts, the options and the assets (from the game's bundles) are loaded as the
            // application's start loads them.
            var startup = container.Resolve<IApplicationTaskFactory>();
            // The steps are added as texts, options, assets, then the level itself, so the play
            // task comes after everything it needs has been loaded.
            var playTask = new TaskSequence();
            playTask.Add(startup.CreateStartupLocalizationLoader());
            playTask.Add(startup.CreateStartupLoadOptions());
            playTask.Add(startup.CreateStartupLoadAssets());
            // The play task takes the same IGameController that SetupControllers configured.
            playTask.Add(new Match3PlayTask(container.Resolve<IGameController>()));
            _playTask = playTask;
            // playResult stays null until this callback runs, so right after Setup it is still
            // null unless the sequence finished during Execute.
            _playTask.Execute(result => playResult = result);
        }

        /// <summary>
        /// Sets up the controllers a level is played through, with the same arguments the
        /// application gives them.
        /// </summary>
        private static void SetupControllers(IDependencyContrainer c, IInitReferenceProvider initReference,
            IUpdateManager updateManager, ITimeManager timeManager, IAudioManager audioManager,
            ICoroutineRunner coroutineRunner)
        {
            // The shared services are resolved once here, and the same instances go to every
            // controller that takes them.
            var objectManager = c.Resolve<IObjectManager>();
            var applicationManager = c.Resolve<IApplicationManager>();
            var gameService = c.Resolve<IGameService>();
            var commonFactory = c.Resolve<ICommonFactory>();
            var errorHandler = c.Resolve<IErrorHandler>();

            var optionsCtrl = c.Resolve<IOptionsController>();
            var windowCtrl = c.Resolve<IWindowController>();
            var playerCtrl = c.Resolve<IPlayerController>();
            var settingsCtrl = c.Resolve<ISettingsController>();
            var audioCtrl = c.Resolve<IAudioController>();
            var uiCtrl = c.Resolve<IUIController>();
            var resourceCtrl = c.Resolve<IResourceController>();
            var gameplayHistoryCtrl = c.Resolve<IGameplayHistoryController>();
            var gameCtrl = c.Resolve<IGameController>();
            var gameUiCtrl = c.Resolve<IGameUIController>();

            // The gameplay reports through SAnalytics; here it reaches the editor's silent dispatcher.
            SAnalytics.SetEventDispatcher(c.Resolve<IAnalyticsEventDispatcher>());

            // The resource controller is set up first because the localization and prefab
            // controllers below take it as an argument.
            resourceCtrl.Setup(applicationManager, c.Resolve<IResourceManager>(), c.Resolve<ISceneManager>(),
                c.Resolve<IWebRequestManager>(), c.Resolve<IResourceTaskFactory>(), c.Resolve<IResourceFactory>(),
                c.Resolve<IIconLoaderFactory>(), c.Resolve<IImageLoaderFactory>(), coroutineRunner);
            c.Resolve<ILocalizationController>().Setup(resourceCtrl, c.Resolve<ICommonTaskFactory>(),
                c.Resolve<ILocalizationTaskFactory>(), c.Resolve<ILocalizationManager>(), applicationManager);
            optionsCtrl.Setup(c.Resolve<IOptionsFactory>());
            playerCtrl.Setup(c.Resolve<ILivesController>(), c.Resolve<IInventoryController>(),
                c.Resolve<IAnalyticsController>(), audioCtrl, c.Resolve<IPlayerFactory>(), gameService);
            settingsCtrl.Setup(optionsCtrl, windowCtrl, playerCtrl, applicationManager,
                c.Resolve<ILocalSettingsManager>(), c.Resolve<IRemoteSettingsManager>(),
                c.Resolve<ISettingsTaskFactory>(), c.Resolve<ILocalSettingsFactory>(),
                new DefaultDataRendererFactory<ICommunity>(objectManager), gameService);
            audioCtrl.Setup(settingsCtrl, audioManager, objectManager, c.Resolve<IAudioTaskFactory>());
            uiCtrl.Setup(c.Resolve<INotebookController>(), playerCtrl, c.Resolve<ILivesController>(), windowCtrl,
                settingsCtrl, gameCtrl, c.Resolve<IInputController>(), c.Resolve<IBankController>(), audioCtrl,
                c.Resolve<IAnimationController>(), c.Resolve<IHintController>(), applicationManager,
                c.Resolve<IUITaskFactory>(), c.Resolve<ICommonTaskFactory>(), coroutineRunner,
                initReference.userInterfaceView);
            // The history, time and tween parts all work from the one timeManager created in
            // Setup; the TimeFactory below is built over that same instance.
            gameplayHistoryCtrl.Setup(timeManager);
            c.Resolve<ITimeController>().Setup(timeManager, new TimeFactory(timeManager));
            c.Resolve<ITweenManager>().Initialize();
            c.Resolve<IPrefabController>().Setup(resourceCtrl, objectManager, c.Resolve<IPathResolver>());
            c.Resolve<IProductStorageController>().Setup(c.Resolve<IProductStorageModelFactory>(),
                c.Resolve<IProductStorageTaskFactory>(), c.Resolve<IProductFactory>());
            // The game screen is shown over the scene view that the editor's scene holds.
            var sceneViewCtrl = c.Resolve<ISceneViewController>();
            sceneViewCtrl.Setup(c.Resolve<ISceneViewTaskFactory>());
            // InitScene is called only after Setup has given the scene view controller its task
            // factory.
            sceneViewCtrl.InitScene();

            var gameObjectPool = c.Resolve<GameObjectPool>();
            // The pool is filled from the element pool of the scene's field view and is set up
            // before the gameplay view factory receives it on the next line.
            gameObjectPool.Setup(initReference.gameView.fieldView.elementPool);
            c.Resolve<IGameplayViewFactory>().Setup(gameObjectPool);

            // The game controller gets the scene's game view, the same object bound as IGameView
            // in Setup, plus the common factory and error handler resolved at the top.
            gameCtrl.Setup(playerCtrl, windowCtrl, c.Resolve<IPurchaseController>(), optionsCtrl, updateManager,
                gameService, c.Resolve<IGameFactory>(), c.Resolve<IGameTaskFactory>(),
                c.Resolve<IGameViewTaskFactory>(), commonFactory, initReference.gameView, errorHandler);
            // The UI controller resolved here is Match3GameUIController. It is set up last because
            // it takes the game, UI, settings and history controllers configured above, and it
            // receives the location screen's game UI view.
            gameUiCtrl.Setup(gameCtrl, uiCtrl, settingsCtrl, windowCtrl, c.Resolve<IDiagnosticController>(),
                gameplayHistoryCtrl, commonFactory, c.Resolve<IGameUITaskFactory>(),
                initReference.userInterfaceView.locationScreen.gameUiView, initReference.gameView);
        }

        /// <summary>
        /// Interrupt is called only while the sequence is executing; a finished or never-started
        /// sequence is just dropped, and the base disposal runs last.
        /// </summary>
        protected override void DoManagedDispose()
        {
            if (_playTask != null && _playTask.isExecuting)
            {
                _playTask.Interrupt();
            }

            _playTask = null;

            base.DoManagedDispose();
        }
    }
}
