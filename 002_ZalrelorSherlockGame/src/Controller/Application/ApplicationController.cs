/*
 * Builds the running game from injected managers and factories and then drives its launch. Setup
 * checks and stores the managers and scene references and registers this object with the state
 * manager; Initialize then creates the application model, wires every controller through the
 * dependency container, and prepares two task chains. Run executes the startup sequence
 * (diagnostics, localization, assets, UI, auth, investigation preload), and only a successful
 * finish resumes the paused main queue that shows the launch screen, intro and investigation.
 * Background and foreground calls measure time away, and DoManagedDispose tears everything down in
 * a fixed order.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Entity;
using Zalrelor.Sherlock.Game.Controller.Facebook;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Hint;
using Zalrelor.Sherlock.Game.Controller.InAppPurchasing;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.LocationLifeSimulation;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Prefab;
using Zalrelor.Sherlock.Game.Controller.Prize;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.Tutorial;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Game.View.UI.Window.RateApp;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Pool;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
    /// <summary>
    /// Registered as a state handler with the state manager in Setup. It is removed again in
    /// DoManagedDispose, or earlier when a first run is turned into a return run after a long stay
    /// in the background.
    /// </summary>
    public class ApplicationController : Controller, IApplicationController, IApplicationStateHandler
    {
        #region Variables

        /// <summary>
        /// Moves from Initialized (end of Initialize) to Starting (Run) to Ready (startup finished,
        /// whether it succeeded or failed), and back to Uninitialized on dispose.
        /// </summary>
        private ApplicationControllerState _applicationState;

        /// <summary>
        /// Created from the model factory in DoCreateModel and disposed in DoManagedDispose.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IApplication _application;
        /// <summary>
        /// Built in DoCreateStartup, started by Run and set to null when it completes. Dispose
        /// interrupts it only while it is still executing.
        /// </summary>
        private ITask<object> _startup;
        /// <summary>
        /// Created paused in DoCreateMainQueue and resumed only from OnStartupCompleted on success,
        /// so after a failed startup none of its steps run.
        /// </summary>
        private ITaskQueue _mainQueue;

        [DisposeMode(DisposeModeType.Required)]
        private IApplicationTaskFactory _applicationTaskFactory;

        [DisposeMode(DisposeModeType.Required)]
        private ICommonTaskFactory _commonTaskFactory;

        [DisposeMode(DisposeModeType.Required)]
        private IApplicationModelFactory _modelFactory;

        [DisposeMode(DisposeModeType.Required)]
        private ITimeManager _timeManager;

        [DisposeMode(DisposeModeType.Required)]
        private IUpdateManager _updateManager;

        [DisposeMode(DisposeModeType.Required)]
        private IAudioManager _audioManager;

        [DisposeMode(DisposeModeType.Required)]
        private IVideoManager _videoManager;

        [DisposeMode(DisposeModeType.Required)]
        private IApplicationStateManager _stateManager;

        /// <summary>
        /// Holds the scene references that Setup checks for null and that DoSetupController hands
        /// to the input, UI, window, gameplay and game controllers.
        /// </summary>
        private IInitReferenceProvider _initReferenceProvider;
        private IDependencyInjection _dependencyInjection;
        private ICoroutineRunner _coroutineRunner;
        /// <summary>
        /// Millisecond timestamp from the time manager taken when the app goes to the background.
        /// Zero means no background period is being measured, and OnApplicationForeground resets it
        /// to zero each time.
        /// </summary>
        private long _timeMoveInBackground = 0;

        /// <summary>
        /// Kept so OnAuthComplete and dispose can detach the completion callback. It is null once
        /// auth has finished or the controller is disposed.
        /// </summary>
        private ITask<object> _authTask;

        /// <summary>
        /// Built lazily on the first CreateShowRateApp call and reused by later calls until
        /// dispose.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IUIRateAppWindow _rateAppWindow;

        #endregion

        #region Parameters

        public ApplicationControllerState state { get { return _applicationState; } }
        public IApplication application { get { return _application; } }

        protected override LogSection defaultLogSection { get { return LogSection.Application; } }

        #endregion

        #region IApplicationController

        /// <summary>
        /// Every argument and five members of the reference provider are checked before any field
        /// is assigned. A failed check therefore throws ArgumentNullException and leaves the
        /// controller unchanged.
        /// </summary>
        public void Setup(IUpdateManager updateManager, ITimeManager timeManager, IAudioManager audioManager, IVideoManager videoManager, IApplicationStateManager stateManager, IEntityBehaviour appInitComponent, IDependencyInjection dependencyInjection, IApplicationModelFactory modelFactory, IApplicationTaskFactory applicationTaskFactory, ICommonTaskFactory commonTaskFactory, ICoroutineRunner coroutineRunner, IInitReferenceProvider initReferenceProvider)
        {
            if (updateManager == null)
                throw new ArgumentNullException("updateManager");
            if (timeManager == null)
                throw new ArgumentNullException("timeManager");
            if (audioManager == null)
                throw new ArgumentNullException("audioManager");
            if (videoManager == null)
                throw new ArgumentNullException("videoManager");
            if (stateManager == null)
                throw new ArgumentNullException("stateManager");
            if (appInitComponent == null)
                throw new ArgumentNullException("appInitComponent");
            if (dependencyInjection == null)
                throw new ArgumentNullException("dependencyInjection");
            if (modelFactory == null)
                throw new ArgumentNullException("modelFactory");
            if (applicationTaskFactory == null)
                throw new ArgumentNullException("applicationTaskFactory");
            if (commonTaskFactory == null)
                throw new ArgumentNullException("commonTaskFactory");
            if (coroutineRunner == null)
                throw new ArgumentNullException("coroutineRunner");
            if (initReferenceProvider == null)
                throw new ArgumentNullException("initReferenceProvider");

            // These provider members are checked here because DoSetupController dereferences them,
            // for example gameView.fieldView and userInterfaceView.locationScreen. The exception
            // names the member, not a parameter.
            if (initReferenceProvider.userInterfaceView == null)
                throw new ArgumentNullException("userInterfaceView");
            if (initReferenceProvider.inputView == null)
                throw new ArgumentNullException("inputView");
            if (initReferenceProvider.windowPrefabProvider == null)
                throw new ArgumentNullException("windowPrefabProvider");
            if (initReferenceProvider.gameCamera == null)
                throw new ArgumentNullException("gameCamera");
            if (initReferenceProvider.gameView == null)
                throw new ArgumentNullException("gameView");

            // Each dependency is stored before SetupComplete is called, so anything it runs sees a
            // fully populated controller.
            _timeManager = timeManager;
            _audioManager = audioManager;
            _videoManager = videoManager;
            _stateManager = stateManager;

            _applicationTaskFactory = applicationTaskFactory;
            _commonTaskFactory = commonTaskFactory;
            _modelFactory = modelFactory;
            _updateManager = updateManager;
            _coroutineRunner = coroutineRunner;
            _dependencyInjection = dependencyInjection;
            _initReferenceProvider = initReferenceProvider;

            // Registration happens here, and DoManagedDispose and OnApplicationForeground undo it
            // through RemoveStateHandler.
            _stateManager.AddStateHandler(this);

            SetupComplete();

            // Marks the long-lived views, runners and managers to persist across scene loads. The
            // entity controller comes from the container, because the local managers here are only
            // passed in, not resolved.
            var entityCtrl = dependencyInjection.main.Resolve<IEntityController>();
            entityCtrl.DontDestroyOnLoad(initReferenceProvider.userInterfaceView);
            entityCtrl.DontDestroyOnLoad(initReferenceProvider.inputView);
            entityCtrl.DontDestroyOnLoad(coroutineRunner);
            entityCtrl.DontDestroyOnLoad(appInitComponent);
            entityCtrl.DontDestroyOnLoad(_timeManager);
            entityCtrl.DontDestroyOnLoad(_updateManager);

            entityCtrl.DontDestroyOnLoad(initReferenceProvider.gameView);
            entityCtrl.DontDestroyOnLoad(initReferenceProvider.gameCamera);
            entityCtrl.DontDestroyOnLoad(_audioManager);
            entityCtrl.DontDestroyOnLoad(_videoManager);
            entityCtrl.DontDestroyOnLoad(_stateManager);
        }

        /// <summary>
        /// Valid only once, from the Initialized state. Run sets the state to Starting before the
        /// startup begins, so a second call sees Starting and throws InvalidOperationException.
        /// Calling it before Initialize has finished throws as well.
        /// </summary>
        public void Run()
        {
            if (_applicationState != ApplicationControllerState.Initialized)
                throw new InvalidOperationException("Attempt to run within an invalid application state (" + _applicationState + ").");

            // The state changes before DoStartup, so a reentrant Run from inside startup code is
            // rejected.
            _applicationState = ApplicationControllerState.Starting;

            DoStartup();
        }

        public void OnApplicationBackground()
        {
            // Records when the app left the foreground, for the elapsed-time check in
            // OnApplicationForeground.
            _timeMoveInBackground = _timeManager.currentTimeMilliseconds;
        }

        public void OnApplicationForeground()
        {
            // All three conditions must hold. The run must still be First, a background timestamp
            // must exist, and the time away must exceed the limit converted from seconds to
            // milliseconds. For example, going to the background at 10,000 ms and returning at
            // 50,000 ms is 40,000 ms away, which with a 30-second limit (30,000 ms) turns a first
            // run into a return run.
            if (_application.runType == ApplicationRunType.First
                && _timeMoveInBackground > 0
                && _timeManager.currentTimeMilliseconds - _timeMoveInBackground > ApplicationSettings.MAX_IN_BACKGROUND_TIME_SECONDS * TimeUtil.MILLISECONDS_PER_SECOND)
            {
                _application.runType = ApplicationRunType.Return;
                // After the switch this controller stops handling state changes, so later
                // background periods are no longer measured and the run type cannot be changed
                // here again.
                _stateManager.RemoveStateHandler(this);
            }

            // Cleared on every foreground so a later foreground without a matching background
            // never compares against an old timestamp.
            _timeMoveInBackground = 0;
        }

        /// <summary>
        /// The window is instantiated from the window controller's rate-app prefab once. Each call
        /// then asks the application task factory for a show task over that same window instance.
        /// </summary>
        public ITask<object> CreateShowRateApp()
        {
            if (_rateAppWindow == null)
            {
                var windowCtrl = _dependencyInjection.main.Resolve<IWindowController>();
                _rateAppWindow = CreateWindowFromPrefab<IUIRateAppWindow>(windowCtrl, windowCtrl.prefabProvider.rateApp);
            }

            return _applicationTaskFactory.CreateShowRateApp(_rateAppWindow);
        }

        #endregion

        /// <summary>
        /// Teardown goes in a fixed order: the state is reset first, then the model, running tasks,
        /// factories, managers and the window are disposed. Each field is set to null after
        /// disposal, so a repeated call skips work already done.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _applicationState = ApplicationControllerState.Uninitialized;

            if (_application != null)
            {
                _application.Dispose();
                _application = null;
            }

            // Only a startup that is still executing is interrupted. A finished or never-started
            // sequence is just dropped.
            if (_startup != null && _startup.isExecuting)
                _startup.Interrupt();
            _startup = null;

            if (_mainQueue != null)
            {
                // The completion handler is detached before Abort, so child completions raised
                // while aborting are not reported through OnMainQueueChildCompleted.
                _mainQueue.RemoveChildCompleteHandler(OnMainQueueChildCompleted);

                _mainQueue.Abort();
                _mainQueue.Dispose();
            }
            _mainQueue = null;

            _initReferenceProvider = null;

            if (_modelFactory != null)
                _modelFactory.Dispose();
            _modelFactory = null;

            if (_applicationTaskFactory != null)
                _applicationTaskFactory.Dispose();
            _applicationTaskFactory = null;

            if (_commonTaskFactory != null)
                _commonTaskFactory.Dispose();
            _commonTaskFactory = null;

            if (_updateManager != null)
                _updateManager.Dispose();
            _updateManager = null;

            if (_timeManager != null)
                _timeManager.Dispose();
            _timeManager = null;

            if (_audioManager != null)
                _audioManager.Dispose();
            _audioManager = null;

            if (_videoManager != null)
                _videoManager.Dispose();
            _videoManager = null;

            if (_stateManager != null)
            {
                // The handler is unregistered before the manager is disposed, so the manager no
                // longer holds this controller as a handler. RemoveStateHandler may already have
                // run in OnApplicationForeground.
                _stateManager.RemoveStateHandler(this);
                _stateManager.Dispose();
            }
            _stateManager = null;

            if (_rateAppWindow != null)
                _rateAppWindow.Dispose();
            _rateAppWindow = null;

            _coroutineRunner = null;
            _dependencyInjection = null;

            _timeMoveInBackground = 0;

            // Only the callback is detached here; the auth task belongs to the startup sequence
            // and is not disposed by this controller.
            if (_authTask != null)
            {
                _authTask.RemoveOnCompleteCallback(OnAuthComplete);
                _authTask = null;
            }
        }

        /// <summary>
        /// The order of steps matters. The logger is installed first so later steps can log. The
        /// model exists before DoSetupController reads its managers and services, and the
        /// controllers are set up before the startup and main queue call their Create methods. If
        /// any step throws, the state is not set to Initialized, so Run refuses to start.
        /// </summary>
        protected override void Initialize()
        {
            DoInitialize();
            DoCreateModel();
            DoCreateService();
            DoSetupController();
            DoCreateStartup();
            DoCreateMainQueue();

            _applicationState = ApplicationControllerState.Initialized;
        }

        #region Init

        private void DoInitialize()
        {
            // An existing logger is kept, and a new one built over the diagnostic controller is
            // installed only when none is set.
            if (ULog.GetLogger() == null)
            {
                var diagnosticCtrl = _dependencyInjection.main.Resolve<IDiagnosticController>();
                ULog.SetLogger(new MainLogger(diagnosticCtrl));
            }
        }

        private void DoCreateModel()
        {
            // Managers and services are created first because CreateApplication takes them. The
            // resulting model exposes them as managers and services, which DoSetupController
            // reads.
            var managers = _modelFactory.CreateManagers();
            var services = _modelFactory.CreateServices();

            _application = _modelFactory.CreateApplication(managers, services);
            // The model gets the container so code that only holds the application, such as the
            // developer console, can resolve controllers.
            _application.depInj = _dependencyInjection;
        }

        private void DoCreateService()
        {
        }

        /// <summary>
        /// Every controller and most factories are resolved from the main container before any
        /// Setup call, so each Setup can receive references to controllers that are set up later in
        /// this method. Controllers receive shared managers from the application model and scene
        /// views from the reference provider.
        /// </summary>
        private void DoSetupController()
        {
            var mgrs = _application.managers;
            var srvcs = _application.services;
            var initRef = _initReferenceProvider;

            var diMain = _dependencyInjection.main;
            var chapterCtrl = diMain.Resolve<IChapterContoller>();
            var investigationCtrl = diMain.Resolve<IInvestigationController>();
            var dialogCtrl = diMain.Resolve<IDialogController>();
            var charCtrl = diMain.Resolve<ICharacterController>();
            var inputCtrl = diMain.Resolve<IInputController>();
            var locCtrl = diMain.Resolve<ILocationController>();
            var notebookCtrl = diMain.Resolve<INotebookController>();
            var lifeSimulationCtrl = diMain.Resolve<ILocationLifeSimulationController>();
            var embeddedScriptCtrl = diMain.Resolve<IEmbeddedScriptController>();
            var windowCtrl = diMain.Resolve<IWindowController>();
            var sceneViewCtrl = diMain.Resolve<ISceneViewController>();
            var sceneSaveCtrl = diMain.Resolve<ISceneSaveController>();
            var uiCtrl = diMain.Resolve<IUIController>();
            var resourceCtrl = diMain.Resolve<IResourceController>();
            var localizationCtrl = diMain.Resolve<ILocalizationController>();
            var animationCtrl = diMain.Resolve<IAnimationController>();
            var entityCtrl = diMain.Resolve<IEntityController>();
            var cameraCtrl = diMain.Resolve<ICameraController>();
            var optionsCtrl = diMain.Resolve<IOptionsController>();
            var playerCtrl = diMain.Resolve<IPlayerController>();
            var timeCtrl = diMain.Resolve<ITimeController>();
            var livesCtrl = diMain.Resolve<ILivesController>();
            var inventoryCtrl = diMain.Resolve<IInventoryController>();
            var purchaseCtrl = diMain.Resolve<IPurchaseController>();
            var productStorageCtrl = diMain.Resolve<IProductStorageController>();
            var bankCtrl = diMain.Resolve<IBankController>();
            var gameCtrl = diMain.Resolve<IGameController>();
            var settingsCtrl = diMain.Resolve<ISettingsController>();
            var gameUiCtrl = diMain.Resolve<IGameUIController>();
            var prizeCtrl = diMain.Resolve<IPrizeController>();
            var fbCtrl = diMain.Resolve<IFacebookController>();
            var pushCtrl = diMain.Resolve<IPushNotificationController>();
            var inAppCtrl = diMain.Resolve<IInAppController>();
            var audioCtrl = diMain.Resolve<IAudioController>();
            var analyticsCtrl = diMain.Resolve<IAnalyticsController>();
            var prefabCtrl = diMain.Resolve<IPrefabController>();
            var diagnosticCtrl = diMain.Resolve<IDiagnosticController>();
            var gameplayHistoryCtrl = diMain.Resolve<IGameplayHistoryController>();
            var videoCtrl = diMain.Resolve<IVideoController>();
            var tutorialCtrl = diMain.Resolve<ITutorialController>();
            var hintCtrl = diMain.Resolve<IHintController>();
            var sqliteCtrl = diMain.Resolve<ISQLiteController>();

            var resourceFactory = diMain.Resolve<IResourceFactory>();
            var iconLoaderFactory = diMain.Resolve<IIconLoaderFactory>();
            var imageLoaderFactory = diMain.Resolve<IImageLoaderFactory>();
            var pathResolver = diMain.Resolve<IPathResolver>();
            var applicationManager = diMain.Resolve<IApplicationManager>();
            var animationModelFactory = diMain.Resolve<IAnimationModelFactory>();
            var animationFactory = diMain.Resolve<IAnimationFactory>();
            var commonFactory = diMain.Resolve<ICommonFactory>();
            // Unlike most factories, the dialog unit task factory is constructed here from
            // already-resolved controllers, the coroutine runner and the path resolver, not taken
            // from the container.
            var dialogUnitTaskFactory = new DialogUnitTaskFactory(charCtrl, sceneViewCtrl, resourceCtrl, uiCtrl, embeddedScriptCtrl, dialogCtrl, _coroutineRunner, pathResolver);
            var gameViewTaskFactory = diMain.Resolve<IGameViewTaskFactory>();
            var errorHandler = diMain.Resolve<IErrorHandler>();
            var productFactory = diMain.Resolve<IProductFactory>();
            var productStorageModelFactory = diMain.Resolve<IProductStorageModelFactory>();
            var productStorageTaskFactory = diMain.Resolve<IProductStorageTaskFactory>();
            var gameFactory = diMain.Resolve<IGameFactory>();
            var gameTaskFactory = diMain.Resolve<IGameTaskFactory>();
            var locationFactory = diMain.Resolve<ILocationFactory>();
            var locationTaskFactory = diMain.Resolve<ILocationTaskFactory>();
            var livesTaskFactory = diMain.Resolve<ILivesTaskFactory>();
            var livesFactory = diMain.Resolve<ILivesFactory>();
            var investigationTaskFactory = diMain.Resolve<IInvestigationTaskFactory>();
            var embeddedScriptApiFactory = diMain.Resolve<IEmbeddedScriptApiFactory>();
            // Also built directly, over the time manager passed to Setup. It is used only by the
            // time controller below.
            var timeFactory = new TimeFactory(_timeManager);
            var optionsFactory = diMain.Resolve<IOptionsFactory>();
            var localSettingsFactory = diMain.Resolve<ILocalSettingsFactory>();
            var purchaseModelFactory = diMain.Resolve<IPurchaseModelFactory>();
            var purchaseTaskFactory = diMain.Resolve<IPurchaseTaskFactory>();
            var bankTaskFactory = diMain.Resolve<IBankTaskFactory>();
            var settingsTaskFactory = diMain.Resolve<ISettingsTaskFactory>();
            var playerFactory = diMain.Resolve<IPlayerFactory>();
            var inventoryTaskFactory = diMain.Resolve<IInventoryTaskFactory>();
            var sqliteFactory = diMain.Resolve<ISQLiteFactory>();
            var sqliteTaskFactory = diMain.Resolve<ISQLiteTaskFactory>();
            var gameUiTaskFactory = diMain.Resolve<IGameUITaskFactory>();
            var pushModelFactory = diMain.Resolve<IPushNotificationModelFactory>();
            var pushTaskFactory = diMain.Resolve<IPushNotificationTaskFactory>();
            var pushApiFactory = diMain.Resolve<IPushNotificationApiFactory>();
            var inAppTaskFactory = diMain.Resolve<IInAppTaskFactory>();
            var inAppApiFactory = diMain.Resolve<IInAppApiFactory>();
            var audioTaskFactory = diMain.Resolve<IAudioTaskFactory>();
            var videoTaskFactory = diMain.Resolve<IVideoTaskFactory>();

            analyticsCtrl.Setup(playerCtrl, chapterCtrl, diMain.Resolve<IAnalyticsModelFactory>(), diMain.Resolve<IAnalyticsTaskFactory>());
            sceneViewCtrl.Setup(diMain.Resolve<ISceneViewTaskFactory>());
            // Scene saving uses the model's serialization manager and game service together with
            // the time manager from Setup.
            sceneSaveCtrl.Setup(sceneViewCtrl, chapterCtrl, locCtrl, mgrs.serialization,
                _timeManager, diMain.Resolve<ISceneSaveFactory>(), diMain.Resolve<ISceneSaveTaskFactory>(), srvcs.game);

            chapterCtrl.Setup(diMain.Resolve<IWindowController>(), diMain.Resolve<IChapterFactory>(), diMain.Resolve<IChapterTaskFactory>(), diMain.Resolve<INewspaperTaskFactory>());
            investigationCtrl.Setup(uiCtrl, chapterCtrl, playerCtrl, windowCtrl, purchaseCtrl, productStorageCtrl, analyticsCtrl, inputCtrl, notebookCtrl, optionsCtrl, pushCtrl, diMain.Resolve<IInvestigationFactory>(), investigationTaskFactory);
            dialogCtrl.Setup(inputCtrl, dialogUnitTaskFactory, chapterCtrl, playerCtrl);
            charCtrl.Setup(windowCtrl, sceneViewCtrl, playerCtrl, diMain.Resolve<ICharacterFactory>(), diMain.Resolve<ICharacterViewTaskFactory>(), diMain.Resolve<ICharacterTaskFactory>());
            inputCtrl.Setup(initRef.inputView, sceneViewCtrl);
            // Settings receives both local and remote settings managers from the container. It
            // also receives a data renderer factory for community data built over the model's
            // object manager.
            settingsCtrl.Setup(optionsCtrl, windowCtrl, playerCtrl, applicationManager, diMain.Resolve<ILocalSettingsManager>(), diMain.Resolve<IRemoteSettingsManager>(), settingsTaskFactory, localSettingsFactory, new DefaultDataRendererFactory<ICommunity>(mgrs.objectManager), srvcs.game);
            audioCtrl.Setup(settingsCtrl, _audioManager, mgrs.objectManager, audioTaskFactory);
            uiCtrl.Setup(notebookCtrl, playerCtrl, livesCtrl, windowCtrl, settingsCtrl, gameCtrl, inputCtrl, bankCtrl, audioCtrl, animationCtrl, hintCtrl, applicationManager, diMain.Resolve<IUITaskFactory>(), _commonTaskFactory, _coroutineRunner, initRef.userInterfaceView);
            locCtrl.Setup(locationTaskFactory, locationFactory);
            notebookCtrl.Setup(windowCtrl, chapterCtrl, investigationCtrl, commonFactory, diMain.Resolve<INotebookTaskFactory>());
            lifeSimulationCtrl.Setup(charCtrl, inputCtrl);
            windowCtrl.Setup(inputCtrl, uiCtrl, mgrs.objectManager, diMain.Resolve<IWindowTaskFactory>(), initRef.windowPrefabProvider, errorHandler);
            embeddedScriptCtrl.Setup(embeddedScriptApiFactory);
            entityCtrl.Setup(mgrs.objectManager);
            var resourceTaskFactory = diMain.Resolve<IResourceTaskFactory>();
            // The resource controller gets the model's resource, scene and web request managers
            // plus the three loader factories resolved above.
            resourceCtrl.Setup(applicationManager, mgrs.resourceManager, mgrs.sceneManager, mgrs.webRequestManager, resourceTaskFactory, resourceFactory, iconLoaderFactory, imageLoaderFactory, _coroutineRunner);
            prefabCtrl.Setup(resourceCtrl, diMain.Resolve<IObjectManager>(), pathResolver);
            optionsCtrl.Setup(optionsFactory);
            livesCtrl.Setup(windowCtrl, audioCtrl, optionsCtrl, timeCtrl, purchaseCtrl, analyticsCtrl, pushCtrl, livesTaskFactory, livesFactory);
            inventoryCtrl.Setup(optionsCtrl, purchaseCtrl, analyticsCtrl, playerFactory, inventoryTaskFactory);
            prizeCtrl.Setup(windowCtrl, diMain.Resolve<IPrizeModelFactory>(), diMain.Resolve<IPrizeTaskFactory>());
            animationCtrl.Setup(sceneViewCtrl, diMain.Resolve<IAnimationTaskFactory>(), animationModelFactory, animationFactory, diMain.Resolve<IUIAnimationFactory>());
            // The localization manager is resolved once and shared by the localization and video
            // controllers.
            var locMgr = diMain.Resolve<ILocalizationManager>();
            localizationCtrl.Setup(resourceCtrl, _commonTaskFactory, diMain.Resolve<ILocalizationTaskFactory>(), locMgr, applicationManager);
            cameraCtrl.Setup(sceneViewCtrl, diMain.Resolve<ICameraViewTaskFactory>());
            timeCtrl.Setup(_timeManager, timeFactory);
            playerCtrl.Setup(livesCtrl, inventoryCtrl, analyticsCtrl, audioCtrl, playerFactory, srvcs.game);
            purchaseCtrl.Setup(playerCtrl, windowCtrl, productStorageCtrl, purchaseModelFactory, purchaseTaskFactory, errorHandler);
            productStorageCtrl.Setup(productStorageModelFactory, productStorageTaskFactory, productFactory);
            bankCtrl.Setup(windowCtrl, purchaseCtrl, bankTaskFactory, commonFactory);
            inAppCtrl.Setup(_coroutineRunner, inAppTaskFactory, inAppApiFactory);

            // The pool is given the game view's element pool before it is handed to the gameplay
            // view factory.
            var gameObjectPool = diMain.Resolve<GameObjectPool>();
            gameObjectPool.Setup(initRef.gameView.fieldView.elementPool);
            var gameplayViewFactory = diMain.Resolve<IGameplayViewFactory>();
            gameplayViewFactory.Setup(gameObjectPool);

            // The game controller receives the update manager from Setup and the game view from
            // the reference provider, alongside the model's game service.
            gameCtrl.Setup(playerCtrl, windowCtrl, purchaseCtrl, optionsCtrl, _updateManager, srvcs.game, gameFactory, gameTaskFactory, gameViewTaskFactory, commonFactory, initRef.gameView, errorHandler);
            fbCtrl.Setup(diMain.Resolve<IFacebookModelFactory>(), diMain.Resolve<IFacebookTaskFactory>());
            sqliteCtrl.Setup(applicationManager, sqliteFactory, sqliteTaskFactory, _commonTaskFactory);
            // The game UI view is taken from the user interface view's location screen, which
            // Setup checked only down to userInterfaceView itself.
            gameUiCtrl.Setup(gameCtrl, diMain.Resolve<IUIController>(), settingsCtrl, windowCtrl, diagnosticCtrl, gameplayHistoryCtrl, commonFactory, gameUiTaskFactory, initRef.userInterfaceView.locationScreen.gameUiView, diMain.Resolve<IGameView>());
            // Push notifications receive the state manager, the time manager and the application
            // model itself, so they depend on this controller's model and managers.
            pushCtrl.Setup(optionsCtrl, investigationCtrl, playerCtrl, settingsCtrl, _stateManager, timeCtrl, pushModelFactory, pushTaskFactory, pushApiFactory, _commonTaskFactory, _timeManager, _application);
            videoCtrl.Setup(_videoManager, locMgr, diMain.Resolve<IScreenManager>(), videoTaskFactory);
            gameplayHistoryCtrl.Setup(diMain.Resolve<ITimeManager>());
            diagnosticCtrl.Setup(gameplayHistoryCtrl, windowCtrl, diMain.Resolve<IUpdateManager>(), _commonTaskFactory, diMain.Resolve<IDiagnosticModelFactory>(), diMain.Resolve<IDiagnosticTaskFactory>(), diMain.Resolve<IDiagnosticApi>());
            tutorialCtrl.Setup(playerCtrl, investigationCtrl, windowCtrl, dialogCtrl, diMain.Resolve<IUIController>(), diMain.Resolve<IGameController>(), _updateManager, diMain.Resolve<ITutorialModelFactory>(), diMain.Resolve<ITutorialTaskFactory>());
            hintCtrl.Setup(uiCtrl, prefabCtrl, mgrs.objectManager, diMain.Resolve<IHintTaskFactory>());

            // The developer console's commands reach the game through the application model.
            var console = new Zalrelor.Sherlock.Console.Console(mgrs.resourceManager, mgrs.objectManager);
            // The instance is registered globally before it is given the application and attached.
            Zalrelor.Sherlock.Console.Console.SetInstance(console);
            console.SetApplication(_application);
            console.CreateAndAttach();
            // Marked to persist across scene loads through the same entity controller used in
            // Setup.
            console.MarkAsDontDestroyOnLoad(entityCtrl);
        }

        /// <summary>
        /// Only assembles the startup sequence; nothing runs until Run. Stage-passed markers are
        /// placed after the tasks of each group, so a stage is reported only once the sequence
        /// reaches that point. The player used for auth is the current player at build time, not at
        /// execution time.
        /// </summary>
        private void DoCreateStartup()
        {
            var diMain = _dependencyInjection.main;
            var taskFactory = _applicationTaskFactory;
            var playerCtrl = diMain.Resolve<IPlayerController>();
            var player = playerCtrl.current;
            var diagnosticCtrl = diMain.Resolve<IDiagnosticController>();
            var uiCtrl = diMain.Resolve<IUIController>();
            var productStorageCtrl = diMain.Resolve<IProductStorageController>();
            var fbCtrl = diMain.Resolve<IFacebookController>();

            var startup = _applicationTaskFactory.CreateStartupSequence();
            // Progress reported by the sequence goes to OnStartupProgress, which feeds the main
            // preloader.
            startup.AddOnProgressChangedCallback(OnStartupProgress);

            {
                startup.Add(diagnosticCtrl.CreateInit());
                startup.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.Launch));
            }

            {
                startup.Add(taskFactory.CreateStartupClearTemporaryDirectory());
                var loadLocTask = _applicationTaskFactory.CreateStartupLocalizationLoader();
                startup.Add(loadLocTask);
                // Passed as a method group, so UI startup is invoked when the sequence reaches
                // this step, after localization loading, not while the sequence is being built.
                startup.Add(_commonTaskFactory.CreateCall(uiCtrl.OnApplicationStartup));
                startup.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.ShowProgress));

                // In-app purchase initialization is also deferred through CreateCall, so it runs
                // only when the sequence reaches this step, after the ShowProgress stage marker.
                startup.Add(_commonTaskFactory.CreateCall(productStorageCtrl.InitializeInAppPurchase));
            }

            {
                var loadOptionsTask = _applicationTaskFactory.CreateStartupLoadOptions();
                startup.Add(loadOptionsTask);
            }

            {
                var loadAllTask = _applicationTaskFactory.CreateStartupLoadAssets();
                // Steps added with a StartupTaskWeights value carry that weight in the sequence;
                // the other steps use the overload without one.
                startup.Add(loadAllTask, StartupTaskWeights.LOAD_ASSETS);
                startup.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.MainAssetsLoaded));
            }

            {
                var initESTask = _applicationTaskFactory.CreateStartupInitializeES();
                startup.Add(initESTask, StartupTaskWeights.INIT_ES);

                var initUITask = _applicationTaskFactory.CreateStartupInitializeUI();
                startup.Add(initUITask, StartupTaskWeights.INIT_UI);
                startup.Add(uiCtrl.CreateTranslate(), StartupTaskWeights.TRANSLATE);

                startup.Add(_applicationTaskFactory.CreateStartupPushNotificationsInitialize());

                startup.Add(fbCtrl.CreateInit(), StartupTaskWeights.INIT_FACEBOOK);

                var sqliteConnect = _applicationTaskFactory.CreateStartupSQLiteConnect();
                startup.Add(sqliteConnect, StartupTaskWeights.SQLITE_CONNECT);
            }

            {
                // The callback is attached before the task joins the sequence, so OnAuthComplete
                // has set the run type before the following stage marker runs.
                _authTask = _applicationTaskFactory.CreateStartupAuth(player);
                _authTask.AddOnCompleteCallback(OnAuthComplete);
                startup.Add(_authTask, StartupTaskWeights.AUTH);

                startup.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.Auth));

                var prepareIntro = _applicationTaskFactory.CreateStartupPrepareIntro();
                startup.Add(prepareIntro);

                startup.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.IntroPrepared));
                // Прогружаем инвестигейшен
                startup.Add(_applicationTaskFactory.CreateStartupPreloadInvestigation(), StartupTaskWeights.PRELOAD_INVESTIGATION);
                startup.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.ChapterPreloaded));
            }

            // Stored without executing; Run starts it through DoStartup.
            _startup = startup;
        }

        /// <summary>
        /// The queue is paused straight after creation, so none of its steps run until
        /// OnStartupCompleted resumes it after a successful startup. The order is soundtrack,
        /// launch screen, intro video, investigation, tutorial, then push setup.
        /// </summary>
        private void DoCreateMainQueue()
        {
            var diMain = _dependencyInjection.main;
            var taskFactory = _applicationTaskFactory;

            var mainQueue = _commonTaskFactory.CreateQueue();
            mainQueue.AddChildCompleteHandler(OnMainQueueChildCompleted);
            mainQueue.Pause();

            var audioCtrl = diMain.Resolve<IAudioController>();
            // The soundtrack task is added first, ahead of the ShowMainLaunchScreen stage marker
            // and the launch screen itself.
            mainQueue.Add(audioCtrl.CreateStartSoundtrack(true));
            mainQueue.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.ShowMainLaunchScreen));
            var uiCtrl = diMain.Resolve<IUIController>();
            mainQueue.Add(uiCtrl.CreateShowMainLaunchScreen());

            var videoCtrl = diMain.Resolve<IVideoController>();
            mainQueue.Add(videoCtrl.CreatePlayIntro(true));

            mainQueue.Add(taskFactory.CreateApplicationStartStagePassed(ApplicationStartStage.RunInvestigation));
            var investigationCtrl = diMain.Resolve<IInvestigationController>();
            mainQueue.Add(investigationCtrl.CreateRunInvestigation());

            var tutorialCtrl = diMain.Resolve<ITutorialController>();
            // Wrapped with CreateCall, so RunTutorial is invoked only when the queue reaches this
            // step, after the investigation task.
            mainQueue.Add(_commonTaskFactory.CreateCall(tutorialCtrl.RunTutorial));

            var playerCtrl = diMain.Resolve<IPlayerController>();
            // The player and its settings are read now, while the queue is built, and that
            // settings object is what push setup receives.
            var player = playerCtrl.current;
            var pushCtrl = diMain.Resolve<IPushNotificationController>();
            mainQueue.Add(pushCtrl.CreatePushNotificationSetup(player.settings));

            _mainQueue = mainQueue;
        }

        #endregion

        private void DoStartup()
        {            
            // OnStartupCompleted is passed as the completion callback and runs whether the
            // sequence succeeds or fails.
            _startup.Execute(OnStartupCompleted);
        }

        /// <summary>
        /// The UI view or its preloader may not exist yet early in startup. The null-conditional
        /// access and the null check skip the update in that case instead of throwing.
        /// </summary>
        private void OnStartupProgress(IProgressTask<object> task, float progress)
        {
            var mainPreloader = _dependencyInjection.main.Resolve<IUIController>().uiView?.mainPreloader;
            if (mainPreloader != null)
            {
                mainPreloader.progress = progress;
            }
        }

        /// <summary>
        /// The state becomes Ready in both outcomes and the startup reference is dropped, so a
        /// later dispose does not try to interrupt it.
        /// </summary>
        private void OnStartupCompleted(ITaskResult<ITask<object>, object> result)
        {
            _startup = null;
            _applicationState = ApplicationControllerState.Ready;

            if (result.error == null)
            {
                Trace("ApplicationController#OnStartupCompleted completed. Data: " + result.data);

                // Only a successful startup lets the main queue run.
                _mainQueue.Resume();
            }
            else
            {
                // On failure the queue stays paused. The UI controller is told that startup
                // failed, and an alert shows the localized failure message.
                ULog.Fatal("ApplicationController#OnStartupCompleted failed. Error: " + result.error);
                var uiCtrl = _dependencyInjection.main.Resolve<IUIController>();
                uiCtrl.OnApplicationStartupFailed();

                var errorMessage = Lang.startupFailedErrorMessage.ToString();
                var windowCtrl = _dependencyInjection.main.Resolve<IWindowController>();
                windowCtrl.ShowErrorAlert(errorMessage, false);
            }
        }

        /// <summary>
        /// Sets the run type only when auth succeeded: First for a player entering for the first
        /// time, otherwise Return. On failure the run type is left as it was. In both cases the
        /// callback detaches and the task reference is dropped.
        /// </summary>
        private void OnAuthComplete(ITaskResult<ITask<object>, object> result)
        {
            // The player is read from the player controller at completion time. The run type
            // becomes First when isFirstEnter is true and Return otherwise.
            if (result.error == null)
            {
                var player = _dependencyInjection.main.Resolve<IPlayerController>().current;
                _application.runType = player.isFirstEnter ? ApplicationRunType.First : ApplicationRunType.Return;
            }
            // Detaching and clearing the field here means the callback fires at most once, and
            // dispose later finds nothing to remove.
            _authTask.RemoveOnCompleteCallback(OnAuthComplete);
            _authTask = null;
        }

        /// <summary>
        /// Logs each main queue step. Successes go to trace output and failures to the error log
        /// with the failing task and its error.
        /// </summary>
        private void OnMainQueueChildCompleted(ITaskResult<ITask<object>, object> result)
        {
            if (result.error == null)
            {
                Trace("ApplicationController#OnMainQueueChildCompleted: " + result.task + " is completed.");
            }
            else
            {
                ULog.Error("ApplicationController#OnMainQueueChildCompleted: " + result.task + " failed. Error: " + result.error);
            }
        }
    }
}
