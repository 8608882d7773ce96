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
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.SQLite.Data.Generated;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Support.Pool;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// Plays the current level of the editor scene with the game's own gameplay classes. Windows,
    /// services, analytics and the player are the Match3 stand-ins, and the goals window succeeds
    /// at once. The scene must hold the game's InitReferenceProvider.
    /// </summary>
    public class Match3Controller : Match3ControllerBase, IMatch3Controller<Match3Settings>
    {
        private ITask<object> _playTask;

        public void Setup(Match3Settings settings = null)
        {
            var initReference = EntityBehaviourUtil.GetEntityBehaviour<InitReferenceProvider>();
            if (initReference == null)
            {
                throw new InvalidOperationException("The scene has no InitReferenceProvider");
            }

            // Each replacement takes the place of the game's binding of the same interface.
            var container = new Match3DependencyContainer();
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

            // The engine managers are made as AppInitComponent makes them.
            var updateManager = new GameObject("UpdateManager").AddComponent<UnityUpdateManager>();
            var timeManager = new GameObject("TimeManager").AddComponent<UnityTimeManager>();
            var coroutineRunner = new GameObject("CoroutineInvoker").AddComponent<CoroutineRunnerComponent>();
            var audioManager = new GameObject("AudioManager").AddComponent<UnityAudioManager>();
            var videoManager = new GameObject("VideoManager").AddComponent<UnityVideoManager>();
            var stateManager = new GameObject("AppStateManager").AddComponent<UnityApplicationStateManager>();

            var dependencyInjection = new DependencyInjectionComponent();
            dependencyInjection.SetupContainers(container);
            container.BindTo(settings ?? new Match3Settings());
            container.BindTo<IUpdateManager>(updateManager);
            container.BindTo<ITimeManager>(timeManager);
            container.BindTo<ICoroutineRunner>(coroutineRunner);
            container.BindTo<IAudioManager>(audioManager);
            container.BindTo<IVideoManager>(videoManager);
            container.BindTo<IApplicationStateManager>(stateManager);
            container.BindTo<IGameCamera>(initReference.gameCamera);
            container.BindTo<IGameView>(initReference.gameView);
            dependencyInjection.SetupDependencies();
            DoSetup(dependencyInjection);

            SetupControllers(container, initReference, updateManager, timeManager, audioManager, coroutineRunner);

            _playTask = new Match3PlayTask(container.Resolve<IGameController>());
            _playTask.Execute();
        }

        /// <summary>
        /// Sets up the controllers a level is played through, with the same arguments the
        /// application gives them.
        /// </summary>
        private static void SetupControllers(IDependencyContrainer c, IInitReferenceProvider initReference,
            IUpdateManager updateManager, ITimeManager timeManager, IAudioManager audioManager,
            ICoroutineRunner coroutineRunner)
        {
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

            resourceCtrl.Setup(applicationManager, c.Resolve<IResourceManager>(), c.Resolve<ISceneManager>(),
                c.Resolve<IWebRequestManager>(), c.Resolve<IResourceTaskFactory>(), c.Resolve<IResourceFactory>(),
                c.Resolve<IIconLoaderFactory>(), c.Resolve<IImageLoaderFactory>(), coroutineRunner);
            // The options hold localized strings, so localization comes first.
            c.Resolve<ILocalizationController>().Setup(resourceCtrl, c.Resolve<ICommonTaskFactory>(),
                c.Resolve<ILocalizationTaskFactory>(), c.Resolve<ILocalizationManager>(), applicationManager);
            optionsCtrl.Setup(c.Resolve<IOptionsFactory>());
            optionsCtrl.SetOptions(SQLiteOptionsGeneratedData.data);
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
            gameplayHistoryCtrl.Setup(timeManager);

            var gameObjectPool = c.Resolve<GameObjectPool>();
            gameObjectPool.Setup(initReference.gameView.fieldView.elementPool);
            c.Resolve<IGameplayViewFactory>().Setup(gameObjectPool);

            gameCtrl.Setup(playerCtrl, windowCtrl, c.Resolve<IPurchaseController>(), optionsCtrl, updateManager,
                gameService, c.Resolve<IGameFactory>(), c.Resolve<IGameTaskFactory>(),
                c.Resolve<IGameViewTaskFactory>(), commonFactory, initReference.gameView, errorHandler);
            gameUiCtrl.Setup(gameCtrl, uiCtrl, settingsCtrl, windowCtrl, c.Resolve<IDiagnosticController>(),
                gameplayHistoryCtrl, commonFactory, c.Resolve<IGameUITaskFactory>(),
                initReference.userInterfaceView.locationScreen.gameUiView, initReference.gameView);
        }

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
