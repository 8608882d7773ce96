/*
 * Fills a dependency container with the game's interface-to-class mappings in two steps. A caller
 * first passes a container to SetupContainers, which stores it and registers this component itself
 * under IDependencyInjection. SetupDependencies then runs one long fluent chain of bindings
 * against that stored container. The chain maps controller, manager, factory, service and
 * error-handler interfaces to concrete classes with BindSingleton, maps a few interfaces with
 * BindTo, and registers task, animation and pool classes under their own type with BindToSelf. The
 * calls must come in that order, and the chain runs at most once per component instance.
 */
using System.Threading.Tasks;

using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Entity;
using Zalrelor.Sherlock.Game.Controller.Facebook;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Hint;
using Zalrelor.Sherlock.Game.Controller.InAppPurchasing;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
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
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.Tutorial;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Controller.View;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.Window.Alert;
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.Sherlock.Game.Service.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Consume;
using Zalrelor.Sherlock.Game.Service.SQLite.PlayerGame;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Service.SQLite.Impl.Auth;
using Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game;
using Zalrelor.Sherlock.Game.Service.SQLite.Impl.Info;
using Zalrelor.Sherlock.Game.Service.SQLite.Impl.Shop;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Character;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Combo.Line;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Destroy;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Field;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Panel;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Swap;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete;
using Zalrelor.Sherlock.Game.View.UI.Animation.LevelStart;
using Zalrelor.Sherlock.Game.View.UI.Animation.Panel;
using Zalrelor.Sherlock.Support.Pool;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus;

namespace Zalrelor.Sherlock.Game.Component.DepencyInjection {

    /// <summary>
    /// Implements IDependencyInjection with two pieces of state: one container reference and a
    /// one-shot flag. It has no constructor logic, so a new instance cannot bind anything until
    /// SetupContainers supplies the container. Each instance keeps its own flag, so two instances
    /// pointed at the same container would each run the full chain into it.
    /// </summary>
    public class DependencyInjectionComponent : IDependencyInjection {
        #region IDependencyInjection Members

        /// <summary>
        /// The container that receives every binding in this class. It is null from construction
        /// until SetupContainers assigns it. SetupDependencies dereferences it with no null check,
        /// so calling that method before SetupContainers throws NullReferenceException, and it does
        /// so only after the flag below has already been set.
        /// </summary>
        private IDependencyContrainer _main;
        /// <summary>
        /// One-way guard for SetupDependencies. It is false on construction, becomes true on the
        /// first call, and nothing in this class clears it. SetupContainers does not reset it, so
        /// if a different container is swapped in after the chain has run, the new container
        /// receives only the IDependencyInjection binding and none of the mappings from
        /// SetupDependencies.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Read-only access to the stored container. It returns null until SetupContainers has run.
        /// It hands out the reference itself, so a caller that binds or resolves through it works
        /// on the same container this component fills.
        /// </summary>
        public IDependencyContrainer main {
            // Plain read of the backing field, with no lazy creation. Code that reads main early
            // gets null rather than a fresh container.
            get { return _main; }
        }

        /// <summary>
        /// First setup step: store the container and make this component reachable through it.
        /// Calling it again replaces the stored reference and binds this instance into the new
        /// container as well. The earlier container keeps its own binding to this component, and
        /// the guard flag is left as it is.
        /// </summary>
        public void SetupContainers(IDependencyContrainer contrainer) {
            // The assignment has to come before the bind on the next line, because that bind goes
            // through _main. Reversing the two would dereference a null or stale container.
            _main = contrainer;
            // Passes the existing instance (this) rather than a type, so resolving
            // IDependencyInjection from this container leads to this component, and through its
            // main property back to the same container.
            _main.BindTo<IDependencyInjection>(this);
        }

        #endregion

        /// <summary>
        /// Создание зависимостей.
        /// </summary>
        public void SetupDependencies() {
            // Every call after the first returns here, so the mappings are never sent to the
            // container a second time by this instance, even if several callers each run setup.
            if (_initialized) return;
            // The flag is raised before the chain runs, not after it. If _main is still null, or
            // any bind in the chain throws, the exception propagates with the flag already true.
            // Later calls then return at the check above without binding anything, so a failed
            // first attempt is not retried.
            _initialized = true;

            // Everything below is one expression: each bind is called on the value the previous
            // bind returned, and only the final BindTo<IEmbeddedScriptPrepareLocationApi, ...>
            // line carries the semicolon. A new binding must therefore go above that line, or take
            // over the semicolon. The #region and #endregion lines are preprocessor directives and
            // do not break the expression, and several region names appear more than once.
            // TimeController, GameController, GameUIController and AudioController (as
            // IAudioController and IAudioPlayerFactory) each appear under more than one interface,
            // so rows that share a class should be edited together. IGameplay, IFieldSystem,
            // ITutorialStepBuilder and IEmbeddedScriptPrepareLocationApi use BindTo instead of
            // BindSingleton.
            _main
                // Controllers
                .BindSingleton<IAnalyticsEventDispatcher, UnityAnalyticsEventDispatcher>()
                .BindSingleton<IApplicationController, ApplicationController>()
                .BindSingleton<IChapterContoller, ChapterController>()
                .BindSingleton<ICharacterController, CharacterController>()
                .BindSingleton<IDialogController, DialogController>()
                .BindSingleton<IEmbeddedScriptController, EmbeddedScriptController>()
                .BindSingleton<IInvestigationController, InvestigationController>()
                .BindSingleton<IInputController, InputController>()
                .BindSingleton<ILocationController, LocationController>()
                .BindSingleton<INotebookController, NotebookController>()
                .BindSingleton<ILocationLifeSimulationController, LocationLifeSimulationController>()
                .BindSingleton<IWindowController, WindowController>()
                .BindSingleton<ISceneViewController, SceneViewController>()
                .BindSingleton<ISceneSaveController, SceneSaveController>()
                .BindSingleton<IUIController, UIController>()
                .BindSingleton<IResourceController, ResourceController>()
                .BindSingleton<ILocalizationController, LocalizationController>()
                .BindSingleton<IAnimationController, AnimationController>()
                .BindSingleton<IEntityController, EntityController>()
                .BindSingleton<ICameraController, CameraController>()
                // Таймер один и фабрика таймеров и тот же экземпляр
                .BindSingleton<ITimeController, TimeController>()
                .BindSingleton<ITimerFactory, TimeController>()
                .BindSingleton<ILivesController, LivesController>()
                .BindSingleton<IInventoryController, InventoryController>()
                .BindSingleton<IOptionsController, OptionsController>()
                .BindSingleton<IPlayerController, PlayerController>()
                .BindSingleton<IPurchaseController, PurchaseController>()
                .BindSingleton<IProductStorageController, ProductStorageController>()
                .BindSingleton<IBankController, BankController>()
                .BindSingleton<IFacebookController, FacebookController>()
                .BindSingleton<IGameController, GameController>() // Один и тот же экземпляр
                .BindSingleton<IGameViewController, GameController>() // Один и тот же экземпляр
                .BindSingleton<IGameFinisher, GameController>() // Один и тот же экземпляр
                .BindSingleton<ISettingsController, SettingsController>()
                .BindSingleton<IPrizeController, PrizeController>()
                .BindSingleton<IGameUIController, GameUIController>()
                .BindSingleton<IApplyBooster, GameUIController>() // Один и тот же экземпляр
                .BindSingleton<IPushNotificationController, PushNotificationController>()
                .BindSingleton<IInAppController, InAppController>()
                .BindSingleton<IAudioController, AudioController>()
                .BindSingleton<IVideoController, VideoController>()
                .BindSingleton<IAnalyticsController, AnalyticsController>()
                .BindSingleton<IPrefabController, PrefabController>()
                .BindSingleton<IDiagnosticController, DiagnosticController>()
                .BindSingleton<IGameplayHistoryController, GameplayHistoryController>()
                .BindSingleton<IHintController, HintController>()
                .BindSingleton<ISQLiteController, SQLiteController>()
                // Components
                .BindSingleton<IJsonManager, UnityJsonManager>()
                .BindSingleton<IApplicationManager, UnityApplicationManager>()
                .BindSingleton<IResourceManager, UnityResourceManager>()
                .BindSingleton<ISceneManager, UnitySceneManager>()
                .BindSingleton<IWebRequestManager, UnityWebRequestManager>()
                .BindSingleton<IAsyncManager, UnityAsyncManager>()
                .BindSingleton<IDirectoryManager, DirectoryManager>() // Платформо-зависимые
                .BindSingleton<IFileManager, FileManager>() // Платформо-зависимые
                .BindSingleton<IObjectManager, UnityObjectManager>()
                .BindSingleton<IEngineTimeManager, UnityEngineTimeManager>() // Платформо-зависимые
                .BindSingleton<ITweenManager, TweenManager>()
                .BindSingleton<IPlayerPrefs, UnityPlayerPrefs>()
                .BindSingleton<ILocalSettingsManager, LocalSettingsManager>()
                .BindSingleton<IGameplayAnimationManager, GameplayAnimationManager>()
                .BindSingleton<ISerializationManager, SerializationManager>()
                .BindSingleton<IScreenManager, UnityScreenManager>()
                .BindSingleton<IRemoteSettingsManager, UnityRemoteSettingsManager>()
                .BindSingleton<ILocalizationManager, LocalizationManager>()
                // Tutorial
                .BindSingleton<ITutorialController, TutorialController>()
                // Task factory
                .BindSingleton<IAnimationTimeProvider, AnimationTimeProvider>() // Платформо-зависимые
                .BindSingleton<ICommonTaskFactory, CommonTaskFactory>()
                .BindSingleton<ISQLiteTableTaskFactory, SQLiteTableTaskFactory>()
                .BindSingleton<ISQLiteConsumeTaskFactory, SQLiteConsumeTaskFactory>()
                .BindSingleton<ISQLiteCommonTaskFactory, SQLiteCommonTaskFactory>()
                .BindSingleton<ISQLitePlayerGameTaskFactory, SQLitePlayerGameTaskFactory>()
                .BindSingleton<IAuthServiceTaskFactory, SQLiteAuthServiceTaskFactory>()
                .BindSingleton<IShopServiceTaskFactory, SQLiteShopServiceTaskFactory>()
                .BindSingleton<IGameServiceTaskFactory, SQLiteGameServiceTaskFactory>()
                .BindSingleton<IInfoServiceTaskFactory, SQLiteInfoServiceTaskFactory>()
                // Model
                .BindSingleton<IPathResolver, PathResolver>()
                .BindSingleton<IErrorHandler, DefaultErrorHandler>()
                .BindSingleton<IGameplayErrorHandler, GameplayErrorHandler>()
                // Client
                .BindSingleton<IAuthService, AuthService>()
                .BindSingleton<IInfoService, InfoService>()
                .BindSingleton<IShopService, ShopService>()
                .BindSingleton<IGameService, GameService>()
                .BindSingleton<IPurchaseService, PurchaseService>()
                // Local
                .BindSingleton<ILocalizationParser, LocalizationParser>()
                .BindSingleton<IApplicationModelFactory, ApplicationModelFactory>()
                .BindSingleton<IApplicationTaskFactory, ApplicationTaskFactory>()
                .BindSingleton<IResourceFactory, ResourceFactory>()
                .BindSingleton<IAnimationModelFactory, AnimationModelFactory>()
                .BindSingleton<ICommonFactory, CommonFactory>()
                .BindSingleton<IGameViewTaskFactory, GameViewTaskFactory>()
                .BindSingleton<IProductFactory, ProductFactory>()
                .BindSingleton<IProductStorageModelFactory, ProductStorageModelFactory>()
                .BindSingleton<IProductStorageTaskFactory, ProductStorageTaskFactory>()
                .BindSingleton<IIconLoaderFactory, IconLoaderFactory>()
                .BindSingleton<IImageLoaderFactory, ImageLoaderFactory>()
                .BindSingleton<IGameplayFactory, GameplayFactory>()
                .BindSingleton<IGameFactory, GameFactory>()
                .BindSingleton<IGameTaskFactory, GameTaskFactory>()
                .BindSingleton<IGameplayAnimationFactory, GameplayAnimationFactory>()
                .BindSingleton<IGameSystemFactory, GameSystemFactory>()
                .BindSingleton<IEntityFactory, EntityFactory>()
                .BindSingleton<IUITaskFactory, UITaskFactory>()
                .BindSingleton<ILivesTaskFactory, LivesTaskFactory>()
                .BindSingleton<ILivesFactory, LivesFactory>()
                .BindSingleton<IOptionsFactory, OptionsFactory>()
                .BindSingleton<ILocalSettingsFactory, LocalSettingsFactory>()
                .BindSingleton<IDialogFactory, DialogFactory>()
                .BindSingleton<ILocationFactory, LocationFactory>()
                .BindSingleton<ILocationTaskFactory, LocationTaskFactory>()
                .BindSingleton<IInvestigationFactory, InvestigationFactory>()
                .BindSingleton<IInvestigationTaskFactory, InvestigationTaskFactory>()
                .BindSingleton<IEmbeddedScriptApiFactory, EmbeddedScriptApiFactory>()
                .BindSingleton<IPurchaseModelFactory, PurchaseModelFactory>()
                .BindSingleton<IPurchaseTaskFactory, PurchaseTaskFactory>()
                .BindSingleton<IBankTaskFactory, BankTaskFactory>()
                .BindSingleton<ISettingsTaskFactory, SettingsTaskFactory>()
                .BindSingleton<IPlayerFactory, PlayerFactory>()
                .BindSingleton<IInventoryTaskFactory, InventoryTaskFactory>()
                .BindSingleton<ISQLiteFactory, SQLiteFactory>()
                .BindSingleton<ISQLiteTaskFactory, SQLiteTaskFactory>()
                .BindSingleton<IGameUITaskFactory, GameUITaskFactory>()
                .BindSingleton<ISceneViewTaskFactory, SceneViewTaskFactory>()
                .BindSingleton<ISceneSaveFactory, SceneSaveFactory>()
                .BindSingleton<ISceneSaveTaskFactory, SceneSaveTaskFactory>()
                .BindSingleton<IChapterFactory, ChapterFactory>()
                .BindSingleton<INewspaperFactory, NewspaperFactory>()
                .BindSingleton<INewspaperTaskFactory, NewspaperTaskFactory>()
                .BindSingleton<IChapterTaskFactory, ChapterTaskFactory>()
                .BindSingleton<ICharacterFactory, CharacterFactory>()
                .BindSingleton<ICharacterViewTaskFactory, CharacterViewTaskFactory>()
                .BindSingleton<INotebookTaskFactory, NotebookTaskFactory>()
                .BindSingleton<IWindowTaskFactory, WindowTaskFactory>()
                .BindSingleton<IPrizeModelFactory, PrizeModelFactory>()
                .BindSingleton<IPrizeTaskFactory, PrizeTaskFactory>()
                .BindSingleton<IAnimationTaskFactory, AnimationTaskFactory>()
                .BindSingleton<ICameraViewTaskFactory, CameraViewTaskFactory>()
                .BindSingleton<ILocalizationTaskFactory, LocalizationTaskFactory>()
                .BindSingleton<IFacebookModelFactory, FacebookModelFactory>()
                .BindSingleton<IFacebookTaskFactory, FacebookTaskFactory>()
                .BindSingleton<IPushNotificationModelFactory, PushNotificationModelFactory>()
                .BindSingleton<IPushNotificationTaskFactory, PushNotificationTaskFactory>()
                .BindSingleton<IPushNotificationApiFactory, PushNotificationApiFactory>()
                .BindSingleton<IInAppTaskFactory, InAppTaskFactory>()
                .BindSingleton<IInAppApiFactory, InAppApiFactory>()
                .BindSingleton<IAudioTaskFactory, AudioTaskFactory>()
                .BindSingleton<IAnalyticsModelFactory, AnalyticsModelFactory>()
                .BindSingleton<IAnalyticsTaskFactory, AnalyticsTaskFactory>()
                .BindSingleton<IDiagnosticModelFactory, DiagnosticModelFactory>()
                .BindSingleton<IDiagnosticTaskFactory, DiagnosticTaskFactory>()
                .BindSingleton<IAnimationFactory, AnimationFactory>()
                .BindSingleton<IUIAnimationFactory, UIAnimationFactory>()
                .BindSingleton<IGameplayViewFactory, GameplayViewFactory>()
                .BindSingleton<IVideoTaskFactory, VideoTaskFactory>()
                .BindSingleton<ICharacterTaskFactory, CharacterTaskFactory>()
                .BindSingleton<IAudioPlayerFactory, AudioController>()
                .BindSingleton<IGameplaySoundFactory, GameplaySoundFactory>()
                .BindSingleton<ITutorialTaskFactory, TutorialTaskFactory>()
                .BindSingleton<ITutorialModelFactory, TutorialModelFactory>()
                .BindSingleton<IHintTaskFactory, HintTaskFactory>()
                .BindSingleton<IResourceTaskFactory, ResourceTaskFactory>()
                .BindSingleton<IRandomGenerator, RandomGenerator>()
                // Other
                .BindSingleton<IDiagnosticApi, UnityUserReportApi>()
                .BindTo<IGameplay, Controller.Gameplay.Gameplay>()
                .BindTo<IFieldSystem, FieldSystem>()
                .BindTo<ITutorialStepBuilder, TutorialStepBuilder>()
                // Commands
                #region Controller_Application_Startup
                .BindToSelf<StartupPushNotificationsInitializeTask>()
                .BindToSelf<StartupPrepareIntroTask>()
                #endregion
                #region Controller_Application
                .BindToSelf<ApplicationStartStagePassed>()
                #endregion
                #region Controller_Application_Startup
                .BindToSelf<StartupClearTemporaryDirectoryTask>()
                #endregion
                #region Controller_Animation
                .BindToSelf<AnimationDelayTask>()
                .BindToSelf<AnimationPlayTask>()
                .BindToSelf<SetAnimationEndTask>()
                .BindToSelf<PlayAnimatedTask>()
                #endregion
                #region Controller_Bank
                .BindToSelf<ShowBankWindowTask>()
                #endregion
                #region Controller_Chapter
                .BindToSelf<NextChapterTask>()
                .BindToSelf<StartChapterTask>()
                .BindToSelf<LoadChapterOriginTask>()
                #endregion
                #region Controller_Chapter_Newspaper
                .BindToSelf<ShowNewspaperWindowTask>()
                #endregion
                #region Controller_Character
                .BindToSelf<ChangePlayerCharacterTask>()
                .BindToSelf<ShowCharacterInputNameWindowTask>()
                #endregion
                #region Controller_Gameplay
                .BindToSelf<StartLevelTask>()
                .BindToSelf<PlayLevelTask>()
                .BindToSelf<PreGameTask>()
                .BindToSelf<ShowBoosterPurchaseTask>()
                .BindToSelf<ShowStartLevelWindowTask>()
                #endregion
                #region Controller_Gameplay_UI
                .BindToSelf<ShowExitLevelWindowTask>()
                #endregion
                #region Controller_Gameplay
                .BindToSelf<ShowLevelGoalsWindowTask>()
                .BindToSelf<CompleteGameTask>()
                .BindToSelf<FailGameTask>()
                .BindToSelf<GameplayPlaySoundEffect>()
                .BindToSelf<PrepareGameplayAssetsTask>()
                .BindToSelf<StartGameplayTask>()
                .BindToSelf<StartGameTask>()
                #endregion
                #region Controller_Gameplay_View
                .BindToSelf<GameObjectPool>()
                .BindToSelf<AccumulateBonusActivationAnimation>()
                .BindToSelf<SuperComboSwapAnimation>() 
                .BindToSelf<LineComboRocketFlyAnimation>()
                .BindToSelf<DestroyAnimation>()
                .BindToSelf<ShowFieldAnimation>()
                .BindToSelf<SetSortingLayerTask>()
                #endregion
                #region Controller_Gameplay_UI
                .BindToSelf<ShowAddMovesWindowTask>()
                .BindToSelf<ShowLevelCompleteWindowTask>()
                .BindToSelf<ApplyBoosterTask>()
                .BindToSelf<PurchaseBoosterTask>()
                #endregion
                #region Controller_Diagnostic
                .BindToSelf<DiagnosticInitTask>()
                .BindToSelf<DiagnosticSendReportTask>()
                .BindToSelf<ShowBugReportingWindowTask>()
                #endregion
                #region Controller_PushNotification
                .BindToSelf<PushNotificationCancelAllTask>()
                .BindToSelf<PushNotificationCancelOneTask>()
                .BindToSelf<PushNotificationHideAllTask>()
                .BindToSelf<PushNotificationHideOneTask>()
                .BindToSelf<PushNotificationInitializeTask>()
                .BindToSelf<PushNotificationSetEnabledTask>()
                .BindToSelf<PushNotificationScheduleTask>()
                .BindToSelf<PushNotificationSystemSettingsTask>()
                .BindToSelf<PushNotificationSetupTask>()
                #endregion
                #region Controller_InAppPurchasing
                .BindToSelf<InAppInitializeTask>()
                .BindToSelf<InAppPurchaseTask>()
                .BindToSelf<InAppFetchProductsTask>()
                .BindToSelf<InAppConfirmPendingPurchaseTask>()
                .BindToSelf<InAppGetProductDataListTask>()
                .BindToSelf<InitializeInAppPurchaseTask>()
                #endregion
                #region Controller_Audio
                .BindToSelf<CreateAudioPlayerTask>()
                .BindToSelf<PlaySoundEffectTask>()
                .BindToSelf<StartSoundtrackTask>()
                #endregion
                #region Controller_Gameplay
                .BindToSelf<GameplaySoundEffect>()
                #endregion
                #region Controller_Notebook
                .BindToSelf<ShowNotebookWindowTask>()
                #endregion
                #region Controller_Prize
                .BindToSelf<ShowInvestigationPrizeWindowTask>()
                #endregion
                #region Controller_Resource
                .BindToSelf<LoadBundleByNameTask>()
                .BindToSelf<LoadChapterResourcesTask>()
                .BindToSelf<DownloadFileTask>()
                .BindToSelf<DeleteLocalFileTask>()
                #endregion
                #region Controller_SceneSave
                .BindToSelf<RestoreSceneTask>()
                .BindToSelf<RestoreSceneByScriptTask>()
                .BindToSelf<CollectScriptCallsByInvestigationProceedTask>()
                #endregion
                #region Controller_View
                .BindToSelf<ViewMoveToAnotherViewTask>()
                .BindToSelf<ViewMoveToTask>()
                #endregion
                #region Controller_Settings
                .BindToSelf<ShowSettingsWindowTask>()
                .BindToSelf<ShowEnableNotifyWindowTask>()
                .BindToSelf<ShowRateAppWindowTask>()
                #endregion
                #region Controller_Video
                .BindToSelf<PlayIntroTask>()
                .BindToSelf<PrepareVideoTask>()
                .BindToSelf<PlayVideoTask>()
                #endregion
                #region Controller_Player_Lives
                .BindToSelf<ShowLivesWindowTask>()
                #endregion
                #region Controller_Investigation
                .BindToSelf<InvestigationRestoreTask>()
                .BindToSelf<ActionWithTimerStartTimerTask>()
                .BindToSelf<SpeedUpActionProductCheckoutTask>()
                .BindToSelf<ShowActionWithTimerCompleteWindowTask>()
                .BindToSelf<ShowNotEnoughStarsWindowTask>()
                .BindToSelf<PlayCutSceneTask>()
                .BindToSelf<SetLocationScreenElementsVisibilityTask>()
                #endregion
                #region Controller_Tutorial
                .BindToSelf<ShowTutorialWindowTask>()
                .BindToSelf<DefaultTutorialTask>()
                #endregion
                #region Service_SQLite_Auth
                .BindToSelf<SQLiteAuthTask>()
                #endregion
                #region Service_SQLite_Game
                .BindToSelf<SQLiteSaveSceneTask>()
                .BindToSelf<SQLiteStartGame>()
                .BindToSelf<SQLiteUseBoosterTask>()
                .BindToSelf<SQLiteFinishGameTask>()
                .BindToSelf<SQLiteInvestigationStartedTask>()
                .BindToSelf<SQLiteDoActionTask>()
                .BindToSelf<SQLiteStartTimerTask>()
                .BindToSelf<SQLiteSpeedUpActionTimerTask>()
                .BindToSelf<SQLiteActionCompletedTask>()
                .BindToSelf<SQLiteInvestigationCompletedTask>()
                .BindToSelf<SQLiteNextChapterTask>()
                .BindToSelf<SQLiteSetNotifyEnabledTask>()
                .BindToSelf<SQLiteSetMouseNameTask>()
                .BindToSelf<SQLiteSetIntroShowedTask>()
                .BindToSelf<SQLiteAppRateTask>()
                .BindToSelf<SQLiteCompleteTutorialTask>()
                #endregion
                #region Service_SQLite_Info
                .BindToSelf<SQLiteLoadProductsTask>()
                .BindToSelf<SQLiteLoadSavedGameTask>()
                #endregion
                #region Service_SQLite_Shop
                .BindToSelf<SQLiteCheckoutPurchasedProductTask>()
                .BindToSelf<SQLitePurchaseProductTask>()
                #endregion
                #region View_Camera
                .BindToSelf<CameraMoveToViewTask>()
                .BindToSelf<CameraMoveTask>()
                .BindToSelf<CameraMoveToViewBySpeedTask>()
                .BindToSelf<CameraZoomTask>()
                #endregion
                #region Controller_View_UI
                .BindToSelf<ShowInvestigationLaunchScreenTask>()
                .BindToSelf<ShowLocationLaunchScreenTask>()
                .BindToSelf<ShowMainLaunchScreenTask>()
                .BindToSelf<ShowLocationScreenTask>()
                .BindToSelf<ShowGameScreenTask>()
                .BindToSelf<ShowStarsPopupWindowTask>()
                #endregion
                #region Controller_Investigation
                .BindToSelf<ShowNewMissionHintTask>()
                #endregion
                #region View_UI_Animation
                .BindToSelf<OpenWindowAnimation>()
                .BindToSelf<ShowInvestigationRewardWindowAnimation>()
                #endregion
                #region View_UI_Animation_LevelComplete
                .BindToSelf<OpenLevelCompleteWindowAnimation>()
                .BindToSelf<LevelCompleteCoinsFlyAnimation>()
                .BindToSelf<EndLevelPopupWindowWalletAnimation>()
                .BindToSelf<EndLevelPopupWindowCloseAnimation>()
                .BindToSelf<LevelGoalsWindowAnimation>()
                .BindToSelf<EndLevelPopupWindowStageCompleteAnimation>()
                .BindToSelf<AccumulativeBonusLightningAnimation>()
                .BindToSelf<GoalCollectAnimation>()
                #endregion
                #region View_UI_Animation
                .BindToSelf<ShowSettingsPanelAnimation>()
                .BindToSelf<HideSettingsPanelAnimation>()
                #endregion
                #region View_UI_Animation_LevelComplete
                .BindToSelf<RestartLevelWindowAnimation>()
                #endregion
                #region View_UI_Alert
                .BindToSelf<ShowAlertWindowTask>()
                #endregion
                #region Controller_SceneSave
                .BindTo<IEmbeddedScriptPrepareLocationApi, EmbeddedScriptPrepareLocationApi>();
                #endregion
        }
    }
}
