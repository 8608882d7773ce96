/*
 * Runs one level session of a swap-and-match field on Entitas. Setup stores the level's game,
 * parameters, object pool and triggers once. Start builds the shared contexts and an ordered
 * pipeline of systems, then registers with the update manager, and Update executes and cleans that
 * pipeline each tick unless paused. Callers such as UI, boosters and bonuses do not change game
 * state directly; they create intent entities in the state context, which the pipeline consumes on
 * later ticks. Pause is held per owner and mirrored into the state context, and StopGameplay tears
 * the pipeline down and resets the shared contexts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Pool;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Holder;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Besides its public controls, the instance is passed to the finish-game system as
    /// IGameplayFinisher, so that system calls FinishGame on it from inside the pipeline.
    /// </summary>
    public class Gameplay : Disposable, IGameplay, IActivateBooster, IStopGameplay, IUpdatable, IGameplayFinisher
    {
        /// <summary>
        /// Root pipeline built by CreateSystems; null until Start and again after StopGameplay or
        /// disposal.
        /// </summary>
        private Entitas.Systems _systems;
        /// <summary>
        /// Set to Contexts.sharedInstance in Initialize, so any other code reading the shared
        /// contexts sees the same entities this session creates and resets.
        /// </summary>
        private Contexts _contexts;
        private IUpdateManager _updateManager;
        private IUserInterfaceView _userInterfaceView;
        private IOptionsController _optionsController;
        private IAnalyticsController _analyticsController;
        private IGameplayHistoryController _gameplayHistoryController;
        private IGameParams _gameParams;
        private IGame _game;
        private IGameplayFactory _gameplayFactory;
        /// <summary>
        /// Gameplay generator created by the factory; its seed is logged and handed to the history
        /// controller when the game starts.
        /// </summary>
        private IRandomGenerator _randomGenerator;
        /// <summary>
        /// Separate generator for view and animation randomness, seeded from one draw of the
        /// gameplay generator.
        /// </summary>
        private IRandomGenerator _viewRandomGenerator;
        /// <summary>
        /// Null only after disposal; Pause and Resume use that null to detect a disposed instance.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)] private IHolderByOwner _pauseHolder;
        private IGameViewController _gameViewController;
        private IApplyBooster _applyBooster;
        private IGameFinisher _finisher;
        /// <summary>
        /// Assigned while the pipeline is built, so booster calls fail until Start has run.
        /// </summary>
        private IActivateBooster _activateBooster;
        private PlayLevelParams _playLevelParams;
        /// <summary>
        /// Reused list for CheckIfAnimationRunning, created on first use.
        /// </summary>
        private List<AnimationEntity> _animationBuffer;
        /// <summary>
        /// May be null; every use goes through a null-conditional read, so the systems then receive
        /// null triggers.
        /// </summary>
        private IGameplayTriggerStorage _triggerStorage;
        private IGameObjectPool _gameObjectPool;

        public Gameplay(
            [NotNull] IGameViewController gameViewController,
            [NotNull] IOptionsController optionsController,
            [NotNull] IUIController uiController,
            [NotNull] IAnalyticsController analyticsController,
            [NotNull] IGameplayHistoryController gameplayHistoryController,
            [NotNull] IUpdateManager updateManager,
            [NotNull] IGameplayFactory gameplayFactory,
            [NotNull] IApplyBooster applyBooster,
            [NotNull] IGameFinisher finisher)
        {
            // These arguments are checked one by one; the UI view is checked separately below
            // because the controller itself can be present while its view is not.
            if (gameViewController == null)
                throw new ArgumentNullException(nameof(gameViewController));
            if (updateManager == null)
                throw new ArgumentNullException(nameof(updateManager));
            if (gameplayFactory == null)
                throw new ArgumentNullException(nameof(gameplayFactory));
            if (uiController == null)
                throw new ArgumentNullException(nameof(uiController));
            if (analyticsController == null)
                throw new ArgumentNullException(nameof(analyticsController));
            if (gameplayHistoryController == null)
                throw new ArgumentNullException(nameof(gameplayHistoryController));
            if (applyBooster == null)
                throw new ArgumentNullException(nameof(applyBooster));
            if (optionsController == null)
                throw new ArgumentNullException(nameof(optionsController));

            // CreateSystems reads the raycast area and the game panel from this view, so it must
            // exist before the session is built.
            if (uiController.uiView == null)
                throw new InvalidOperationException("UI view is not defined");

            this._applyBooster = applyBooster;
            this._finisher = finisher;
            this._gameViewController = gameViewController;
            // The view is read once here; a view assigned to the controller later is not picked up
            // by this session.
            this._userInterfaceView = uiController.uiView;
            this._optionsController = optionsController;
            this._analyticsController = analyticsController;
            this._gameplayHistoryController = gameplayHistoryController;

            this._updateManager = updateManager;
            this._gameplayFactory = gameplayFactory;

            // The holder lives until disposal and records which owners currently want the game
            // paused.
            this._pauseHolder = new HolderByOwner();
        }

        public IGameParams gameParams
        {
            get { return this._gameParams; }
        }

        /// <summary>
        /// True while at least one owner holds a pause capture; after disposal the holder is null
        /// and this reads false.
        /// </summary>
        public bool isPaused => this._pauseHolder?.IsCaptured(this) ?? false;

        /// <summary>
        /// Reads the game context directly, so it needs Initialize to have assigned _contexts.
        /// </summary>
        public bool isFieldIdle => this._contexts.game.isFieldIdle;

        /// <summary>
        /// Reads the turn counter on the game-data entity that CreatePermanentEntities adds with a
        /// value of zero.
        /// </summary>
        public int turnCount => this._contexts.game.turnCounter.turnCount;

        /// <summary>
        /// Safe at any time: GetState returns None before Start or when no game state component
        /// exists.
        /// </summary>
        public GameState state => this.GetState();

        /// <summary>
        /// One-time configuration that must come before Start, since Initialize and CreateSystems
        /// read the parameters, pool, triggers and level params stored here.
        /// </summary>
        public void Setup(IGame game, IGameParams @params, IGameObjectPool gameObjectPool,
            IGameplayTriggerStorage triggerStorage, PlayLevelParams playLevelParams = default(PlayLevelParams))
        {
            if (game == null)
                throw new ArgumentNullException(nameof(game));
            if (@params == null)
                throw new ArgumentNullException(nameof(@params));
            if (gameObjectPool == null)
                throw new ArgumentNullException(nameof(gameObjectPool));

            // A second call throws instead of replacing the session's game; there is no path that
            // clears these fields except disposal.
            if (this._game != null || this._gameParams != null)
                throw new InvalidOperationException("The game has been created already!");

            this._game = game;
            this._gameParams = @params;
            this._triggerStorage = triggerStorage;
            this._playLevelParams = playLevelParams;
            this._gameObjectPool = gameObjectPool;
        }

        public void Start()
        {
            // Systems must exist before registering, because the first Update call executes
            // _systems.
            this.Initialize();

            this._updateManager.RegisterForUpdate(this);
        }

        /// <summary>
        /// Captures a pause for the given owner; the same owner must later call Resume with itself
        /// to release it.
        /// </summary>
        public void Pause(object owner, string reason, [CallerMemberName] string callerMethodName = null)
        {
            if (string.IsNullOrEmpty(reason))
                throw new ArgumentNullOrEmptyException(nameof(reason), reason);

            // A null holder means the instance was disposed, reported as ObjectDisposedException.
            if (this._pauseHolder != null)
            {
                this.LogPauseResume(nameof(Pause), callerMethodName, reason);
                this._pauseHolder.Capture(this, owner);
                // The state context flag is refreshed after every capture so systems can react to
                // pause through an ordinary component.
                this.UpdateGameplayPauseComponent();
            }
            else
            {
                throw this.CreateObjectDisposedException();
            }
        }

        /// <summary>
        /// Releases the pause held by owner; the game resumes only when no owner still holds a
        /// capture.
        /// </summary>
        public void Resume(object owner, string reason, [CallerMemberName] string callerMethodName = null)
        {
            if (string.IsNullOrEmpty(reason))
                throw new ArgumentNullOrEmptyException(nameof(reason), reason);

            if (owner != null)
            {
                if (this._pauseHolder != null)
                {
                    this.LogPauseResume(nameof(Resume), callerMethodName, reason);
                    this._pauseHolder.Release(this, owner);
                    this.UpdateGameplayPauseComponent();
                }
                else
                {
                    throw this.CreateObjectDisposedException();
                }
            }
            else
            {
                // With a null owner nothing is released; the call only verifies the instance is
                // not disposed.
                if (this._pauseHolder == null)
                    throw this.CreateObjectDisposedException();
            }
        }

        public void Update()
        {
            // While paused, neither history nor systems advance, so no time-based work happens
            // during a pause.
            if (this.isPaused)
                return;

            // History gets its tick before the systems run in this frame.
            this._gameplayHistoryController.GameUpdate();
            // Exceptions from Execute are logged and swallowed so one failing system does not stop
            // the update loop or skip Cleanup.
            try
            {
                this._systems.Execute();
            }
            catch (Exception e)
            {
                ULog.Error($"Exception while execute systems: {e}");
            }

            // Cleanup runs in its own try block so it still runs after Execute threw.
            try
            {
                this._systems.Cleanup();
            }
            catch (Exception e)
            {
                ULog.Error($"Exception while сleanup systems: {e}");
            }
        }

        /// <summary>
        /// Only booster types for which IsActive() holds are accepted; the call is forwarded to the
        /// activate-active-booster system created in the pipeline.
        /// </summary>
        public bool ActivateBooster(BoosterType type)
        {
            if (!type.IsActive())
                throw new ArgumentOutOfRangeException(nameof(type));

            this.CheckIsActivateBoosterCreated();

            return this._activateBooster.ActivateBooster(type);
        }

        public void CancelBooster()
        {
            // Forwards cancellation to the same system, so it also requires Start to have run.
            this.CheckIsActivateBoosterCreated();

            this._activateBooster.CancelBooster();
        }

        /// <summary>
        /// Ends the game from outside the pipeline by creating a failed-game-state intent that
        /// carries the reason.
        /// </summary>
        public void RequestFinishGame(FinishGameReason reason)
        {
            // None is rejected explicitly, and any other value that is not a declared enum member
            // is rejected with InvalidEnumArgumentException.
            if (reason == FinishGameReason.None)
                throw new ArgumentOutOfRangeException(nameof(reason), reason, $"{reason} is not supported");

            if (!Enum.IsDefined(typeof(FinishGameReason), reason))
                throw new InvalidEnumArgumentException(nameof(reason), (int) reason, typeof(FinishGameReason));

            // The entity is only an intent; the state change happens when the pipeline processes
            // it on a later tick.
            var entity = this._contexts.state.CreateEntity();
            entity.isFailedGameStateIntent = true;
            entity.AddFinishGameReason(reason);
        }

        /// <summary>
        /// Called back by the finish-game system; it adds the session's game and parameters and
        /// delegates to the injected finisher.
        /// </summary>
        public void FinishGame(IFinishGameHandler handler, int moves, int bonusCoins, FinishGameReason reason)
        {
            this._finisher.FinishGame(this._game, this._gameParams, handler, moves, bonusCoins, reason);
        }

        public void LeaveGameplay()
        {
            // Leaving is also expressed as an intent entity handled by the state systems.
            this._contexts.state.CreateEntity().isLeaveGameStateIntent = true;
        }

        /// <summary>
        /// Ends the running session; after this Update is no longer called and the shared contexts
        /// are empty.
        /// </summary>
        public void StopGameplay()
        {
            // TearDown runs before reactive systems are deactivated and cleared, so teardown logic
            // still sees the live pipeline.
            this._systems.TearDown();
            this._systems.DeactivateReactiveSystems();
            this._systems.ClearReactiveSystems();
            // Cancelling the update before nulling _systems prevents Update from running against a
            // missing pipeline.
            this._updateManager.CancelUpdate(this);
            this._systems = null;
            // Resetting the shared contexts removes this session's entities so a later session
            // starts from empty contexts.
            this._contexts.Reset();

            // Reports how many crystal element objects were created against the pool total for
            // this level, via the debug analytics channel.
            var (created, total) = GameObjectPoolStat.GetStat(
                Asset.GameplayElement(ElementType.Crystal),
                this._gameObjectPool);
            SAnalytics.debug.CrystalsUsed(this._gameParams.levelNum, created, total);

            // Old pooled objects are cleared after the statistics are read, so the numbers reflect
            // the finished session.
            this._gameObjectPool.ClearOld();
        }

        /// <summary>
        /// Grants extra moves: count must be at least one, and the grant is logged to analytics and
        /// history before the state entity is created.
        /// </summary>
        public void AddMoves(int count, ItemAcquireContext context)
        {
            if (count < 1)
                throw new ArgumentOutOfRangeException(nameof(count), count, "count should be positive");

            this._analyticsController.AcquireAdditionalMoves(count, context);
            this._gameplayHistoryController.MovesAdded(count);
            // The moves are applied by the pipeline when it processes this AdditionalMoves entity.
            this._contexts.state.CreateEntity().AddAdditionalMoves(count);
        }

        /// <summary>
        /// Grants combo bonuses, one per array element; the array must be non-empty and contain no
        /// None entries.
        /// </summary>
        public void AddBonus(ComboType[] list, ItemAcquireContext context)
        {
            if (list == null || list.Length == 0)
                throw new ArgumentNullOrEmptyException(nameof(list), list);

            // All entries are validated before any is applied, so a bad entry anywhere leaves no
            // partial grant behind.
            var count = list.Length;
            for (var i = 0; i < count; i++)
            {
                var bonusType = list[i];
                if (bonusType == ComboType.None)
                    throw new InvalidEnumArgumentException($"{nameof(list)}[{i}]", (int) bonusType,
                        typeof(ComboType));
            }

            // Throws if Start has not assigned contexts, instead of failing with a null reference
            // later.
            var stateContext = this._contexts?.state;
            if (stateContext == null)
                throw new InvalidOperationException("Invalid state context.");

            // Each element is granted with amount one: for example an array of three entries with
            // two equal types yields three analytics calls, three history records and three state
            // entities.
            for (var i = 0; i < count; i++)
            {
                var bonusType = list[i];
                var amount = 1;
                this._analyticsController.AcquireGameComboBonus(bonusType, amount, context);
                this._gameplayHistoryController.BonusAdded(bonusType, amount);

                var stateEntity = stateContext.CreateEntity();
                stateEntity.AddBonus(bonusType);
                // Each entity carries both the bonus type and a Bonus action with -1 as its second
                // value, for the action systems to pick up.
                stateEntity.AddAction(ActionType.Bonus, -1);
            }
        }

        /// <summary>
        /// Answers whether any animation entity currently has the given id; None is rejected.
        /// </summary>
        public bool CheckIfAnimationRunning(AnimationId animationId)
        {
            if (animationId == AnimationId.None)
                throw new InvalidEnumArgumentException(nameof(animationId), (int) animationId, typeof(AnimationId));

            // The list is created once and reused, avoiding a new allocation on each query.
            if (this._animationBuffer == null)
                this._animationBuffer = new List<AnimationEntity>();

            var buffer = this._animationBuffer;
            var result = false;

            // The group's current entities are copied into the buffer, and the loop stops at the
            // first match.
            this._contexts.animation.GetGroup(AnimationMatcher.Animation).GetEntities(buffer);
            for (int i = 0, count = buffer.Count; i < count; i++)
            {
                if (buffer[i].animation.id == animationId)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps the tutorial component in the state context in step with the tutorial: present
        /// with the step flag while running, absent otherwise.
        /// </summary>
        public void SetTutorialParams(bool isRunning, bool isStepInProgress)
        {
            var stateContext = this._contexts?.state;
            if (stateContext == null)
                throw new InvalidOperationException("Invalid state context.");

            if (isRunning)
            {
                // Replace adds the component when missing and overwrites it when present, so
                // repeated calls just update the step flag.
                stateContext.ReplaceTutorial(isStepInProgress);
            }
            else if (stateContext.hasTutorial)
            {
                // Removal happens only when the component exists, so calling with isRunning false
                // twice is harmless.
                stateContext.RemoveTutorial();
            }
        }

        /// <summary>
        /// Releases collaborators and disposes the objects this instance owns: the pause holder,
        /// the factory and the game.
        /// </summary>
        protected override void DoManagedDispose()
        {
            this._gameObjectPool = null;
            this._triggerStorage = null;
            this._gameViewController = null;
            this._analyticsController = null;
            this._pauseHolder?.Dispose();
            this._pauseHolder = null;
            // Update registration is cancelled even if StopGameplay was never called.
            this._updateManager?.CancelUpdate(this);
            this._updateManager = null;
            // Systems are torn down only if StopGameplay has not already done it and set them to
            // null.
            this._systems?.TearDown();
            this._systems = null;
            this._contexts = null;
            this._gameplayFactory?.Dispose();
            this._gameplayFactory = null;
            this._userInterfaceView = null;
            this._optionsController = null;
            this._gameParams = null;
            this._game?.Dispose();
            this._game = null;
            this._randomGenerator = null;
            this._viewRandomGenerator = null;
            this._applyBooster = null;
            this._activateBooster = null;
            this._finisher = null;
            this._gameplayHistoryController = null;
            this._playLevelParams = default;
            this._animationBuffer = null;
        }

        private void Initialize()
        {
            // The gameplay generator comes from the factory; its seed goes to the log and to the
            // history controller with the game start.
            this._randomGenerator = this._gameplayFactory.CreateGenerator();
            ULog.Info($"Rand seed: {this._randomGenerator.seed}");
            this._gameplayHistoryController.GameStarted(this._gameParams, this._randomGenerator.seed);

            // The view generator is seeded from one draw of the gameplay generator, so view
            // randomness follows the same seed while view draws do not consume the gameplay
            // sequence.
            this._viewRandomGenerator = new RandomGenerator(this._randomGenerator.Next(int.MaxValue));

            // Contexts must be set before CreateSystems, which builds groups and systems on them.
            this._contexts = Contexts.sharedInstance;

            this._systems = this.CreateSystems(this._contexts);

            // The permanent game-data entity is created after systems are built but before
            // Initialize, so initialize systems can already see it.
            this.CreatePermanentEntities(this._contexts);

            this._systems.Initialize();
        }

        /// <summary>
        /// Builds the whole per-tick pipeline; systems run in the order they are added, so each
        /// block's position decides what a tick sees.
        /// </summary>
        private Entitas.Systems CreateSystems(Contexts contexts)
        {
            var f = this._gameplayFactory;
            var options = this._optionsController.options;
            var gameView = this._gameViewController.view;
            var field = gameView.fieldView;
            var background = field.background;
            var rayCastInterceptingArea = this._userInterfaceView.raycastInterceptingArea;
            var templateProvider = gameView.templateProvider;
            var gamePanelView = this._userInterfaceView.locationScreen.gameUiView.gamePanelView;
            var uiAnimationContainer = gameView.uiAnimationContainer;

            // One entity factory on the game context is shared by the game and game-state system
            // factories.
            var commonFactory = f.CreateEntity(contexts.game);

            // The gameplay animation helper is set up with the field, the UI animation container
            // and the view generator before the view and animation factories receive it.
            var gf = f.CreateGameplayAnimation();
            gf.Setup(field, uiAnimationContainer, this._viewRandomGenerator);

            // Game and game-state systems receive the gameplay generator, while animation systems
            // receive the view generator.
            var gsf = f.CreateGameSystemFactory(commonFactory, contexts.game,
                contexts.state, contexts.input, contexts.animation, contexts.view, this._randomGenerator);

            var isf = f.CreateInputSystemFactory(contexts.input, contexts.game, contexts.state);

            var gssf = f.CreateGameStateSystemFactory(commonFactory, options, contexts.state, contexts.game,
                contexts.animation, this._randomGenerator);

            var vsf = f.CreateViewSystemFactory(gf, contexts.state, contexts.game, contexts.view, contexts.animation);

            var gsnd = f.CreateGameplaySoundFactory();
            gsnd.Setup(contexts.view);

            var asf = this._gameplayFactory.CreateAnimationSystemFactory(gf, this._viewRandomGenerator, options,
                contexts.animation, contexts.game, contexts.state, contexts.view);

            // Event and lock systems are grouped into one nested Systems that runs after input
            // emission and before the field and match systems.
            var eventSystems = f.CreateSystems("Event systems")
                .Add(gsf.CreateResetByMove())
                .Add(gsf.CreateGoalElementMarkSystem(this._gameParams.goals))
                .Add(gsf.CreateSwapNotify(this._triggerStorage?.swapTrigger))
                .Add(gssf.CreateGameStateNotify(this._triggerStorage?.stateTrigger))
                .Add(gssf.CreateTutorialLock())
                .Add(gssf.CreateApplyBonusLock())
                .Add(gsf.CreateBonusActivationLock())
                .Add(gssf.CreateLockLeaveOutOfMovesState())
                .Add(gsf.CreateSelectTargetLock())
                .Add(gsf.CreateHitMatchedGridLock())
                .Add(gsf.CreateRenderPositionLock())
                .Add(gsf.CreateSwapAnimationLock())
                .Add(gsf.CreateActivationLock())
                .Add(gsf.CreateRemoveViewLock())
                .Add(gsf.CreateFeatureLock())
                .Add(gsf.CreateAnimationLock())
                .Add(gsf.CreateApplyBoosterLock())
                .Add(vsf.CreateLevelCompletedChangeStateLock())
                .Add(vsf.CreateConveyorStopLock());

            // A null accumulative bonus means the level has none, and all three accumulative bonus
            // systems below are then left out.
            var accumulativeBonus = this._gameParams.accumulativeBonus;
            var stateContext = this._contexts.state;
            // These state groups, entities implementing IFieldInputLock and conveyor-activate
            // actions, are handed to the drag and touch emitters.
            var inputSystemStateGroups = new Entitas.IGroup[]
            {
                stateContext.GetGroup(stateContext.AnyImplOf<IFieldInputLock>()),
                stateContext.GetGroup(new ActionTypeMatcher(ActionType.ConveyorActivate, null))
            };

            // Initialization of game parameters and game state is added first, so their Initialize
            // runs before input and field systems initialize.
            var newGameSystems = f.CreateSystems("Systems");
            newGameSystems
                .Add(gssf.CreateInitializeGameParams(this._gameParams))
                .Add(gssf.CreateGameStateInitialize())
                .Add(isf.CreateTouchField(field))
                .Add(isf.CreateEmitDrag(field, inputSystemStateGroups))
                .Add(isf.CreateEmitTouch(field, inputSystemStateGroups))
                .Add(isf.CreateApplyBoosterInput())
                .Add(isf.CreateComboTouchActivate())
                .Add(isf.CreteDragSwapInput())
                .Add(isf.CreateSwapInput())
                .Add(isf.CreateFieldOutsideEmit(field, rayCastInterceptingArea))

                //processEvent:
                .Add(eventSystems)
                //:processEvent

                //processInput:
                .Add(gsf.CreateField(this._gameParams))
                .Add(gsf.CreateFillEntryLines())
                .Add(gsf.CreateFieldGenerationFeature())
                .Add(gsf.CreateGeneration(checkMatch: false))
                .Add(gsf.CreateFollowerAttach())
                .Add(gssf.CreateActivateCasket())
                .Add(gsf.CreateConveyorStop())
                .Add(gsf.CreateConveyorStartVerify())
                .Add(gssf.CreateAddMoves())
                .Add(gssf.CreateAdditionalMoves());

            // The activate system sits before swap and match handling, while the accumulate system
            // is added after the match combo systems.
            if (accumulativeBonus != null)
            {
                newGameSystems.Add(gsf.CreateAccumulativeBonusActivateSystem(accumulativeBonus));
            }

            newGameSystems
                .Add(gsf.CreateCollectReachedBottom())
                .Add(gsf.CreateDemandMatchAfterSwap())
                .Add(gsf.CreateSwapInputVerify())
                .Add(gsf.CreateSwapFeature())
                .Add(gsf.CreateFollowerPositionUpdate())
                .Add(gsf.CreateSuperComboActivate())
                .Add(gsf.CreateComboSwapActivate())
                .Add(isf.CreateSelection())
                .Add(gsf.CreateMatchByColor())
                .Add(gsf.CreateHitMatched())
                .Add(gsf.CreateHitMatchAdjacent())
                .Add(gssf.CreateDestroyProcessedHitIntent())
                .Add(gssf.CreateDeferredHit())
                .Add(gsf.CreateSuperComboApply())
                .Add(gsf.CreateColorExplosionActivation())
                .Add(gsf.CreateLineComboActivation())
                .Add(gsf.CreateExplode())
                .Add(gsf.CreateRadialExplosion())
                .Add(gsf.CreateExplosiveActivation())
                .Add(gsf.CreateRadialHit())
                .Add(gsf.CreateApplyBoosterHammer())
                .Add(gsf.CreateComboHit())
                .Add(gsf.CreateHitFeature())
                .Add(gsf.CreateCasketHealthLossHandle())
                .Add(gsf.CreateHealthLossHandle())
                .Add(gsf.CreateHitSubstrate())
                .Add(gsf.CreateCollectStatuette())
                .Add(gsf.CreateMatchComboFeature())
                .Add(gsf.CreateSuperComboSetupLightning());

            if (accumulativeBonus != null)
            {
                newGameSystems.Add(gsf.CreateAccumulativeBonusAccumulateSystem(accumulativeBonus));
            }

            // Goal handling, falling, booster bookkeeping, turn counting, state switching and
            // finish handling run after all hit and explosion systems of the same tick.
            newGameSystems
                .Add(gsf.CreateGoalHandler())
                .Add(gsf.CreateEntryFall())
                .Add(gsf.CreateFall())
                .Add(gsf.CreateBoosterValidation(this._applyBooster))
                .Add(gsf.CreateCancelBoosterApply(this._applyBooster))
                .Add(gsf.CreateCancelBoosterByState(this._applyBooster))
                .Add(gsf.CreateSpendBoosterApply(this._applyBooster))
                .Add(gsf.CreateCoinCounting())
                .Add(gsf.CreateCollectDestroy())
                .Add(gsf.CreateConveyorStart())
                .Add(gsf.CreateTurnCounter())
                .Add(gsf.CreateFieldIdle())
                .Add(gsf.CreateFieldIdleNotify(this._triggerStorage?.fieldIdleTrigger))
                .Add(gssf.CreateApplyBonus())
                .Add(gssf.CreateDefaultSelectTarget())
                .Add(gssf.CreateBuildElement())
                .Add(gssf.CreateReplaceElement())
                .Add(gssf.CreateCancelCasketSelectTarget())
                .Add(gsf.CreateLeaveOutOfMovesState())
                .Add(gsf.CreateReady2LeaveOutOfMovesState())
                .Add(gsf.CreateApplyOutOfMoves())
                .Add(gsf.CreateOutOfMoves())
                .Add(vsf.CreateUIUpdate(gamePanelView))
                .Add(gssf.CreateGameStateSwitch())
                .Add(gssf.CreateLeavePause())
                .Add(gssf.CreateSwitchStateIntentSystem())
                .Add(gssf.CreateRequestPlayingGameState())
                .Add(gssf.CreatePassiveBoosterApply())
                .Add(CreateActivateActiveBooster(gssf))
                .Add(gsf.CreateBonusActivation())
                .Add(gsf.CreateApplyBonusMoves())
                .Add(gsf.CreateBonusMoveSpend())
                .Add(gssf.CreateBonusMoveCancelActivation())
                .Add(gsf.CreateBonusMovesActivation())
                .Add(gssf.CreateBonusMoveActivationIntent())
                .Add(gssf.CreateAnimationEarlyUnlock())
                .Add(gsf.CreateFinishGame(this))
                .Add(gsf.CreateGoalsCompletedAddCoins(this._gameParams))
                .Add(gsf.CreateConveyorMove())
                .Add(gsf.CreateChangePosition(field))
                .Add(gsf.CreateFindAvailablePlayerActionsIntent())
                .Add(gsf.CreateFindAvailablePlayerActionsFeature())
                .Add(gsf.CreateShuffleFeature())
                .Add(isf.CreateUnavailableAction())
                .Add(gsf.CreateNotifyOutOfMoves())
                .Add(gsf.CreateNotifyGoalsCompleted())
                //pre animation
                .Add(gsf.CreateAnimationUpdate())
                .Add(gsf.CreateComboDestroyAnimation())
                .Add(asf.CreateSuperComboDestroyAnimation())
                .Add(asf.CreateRadialExplosionAnimation())
                .Add(asf.CreateExplosionWaveDamageEffect())
                .Add(asf.CreateConveyorAnimation());

            // The accumulative bonus animation, when present, is placed among the pre-animation
            // systems before the sound and view systems.
            if (accumulativeBonus != null)
            {
                newGameSystems.Add(asf.CreateAccumulativeBonusAccumulateAnimation());
            }

            // View, animation, removal and UI systems follow the game logic, and the five entity
            // cleanup systems are added last, after every other system.
            newGameSystems
                .Add(vsf.CreateSoundEffectPlay())
                .Add(vsf.CreateSoundEffectPause())
                .Add(vsf.CreateGameObjectPoolPrepare())
                .Add(vsf.CreateBonusActivationFieldViewActiveLock())
                .Add(vsf.CreateShowLevelCompletePopup(field, options, gameParams))
                .Add(vsf.CreateShowBonusActivationCompleted(options, gameParams))
                .Add(vsf.CreateFieldPosition(field))
                .Add(vsf.CreateFieldBackgroundView(background))
                .Add(asf.CreateApplyBoosterAnimation())
                .Add(vsf.CreateAddViewGameEntity())
                .Add(vsf.CreateComboMatchCollectDeferViewCreation())
                .Add(vsf.CreateAddGameElementView(field))
                .Add(vsf.CreateSetupConveyorView())
                .Add(vsf.CreateRequestUpdateGameElementViewState())
                .Add(vsf.CreateGenerateGameElementViewState())
                .Add(asf.CreateDefaultAnimationAppear())
                .Add(vsf.CreateUpdateGameElementView())
                .Add(vsf.CreateSortingElementView())
                .Add(gsf.CreateFollowerViewAttach())
                .Add(asf.CreateLoseHealthAnimationFeature())
                .Add(asf.CreateCollectAnimationFeature())
                .Add(gsf.CreateRenderPosition())
                .Add(gsf.CreateRenderViewPosition())
                .Add(gsf.CreateFallAnimation())
                .Add(vsf.CreateShowLevelGoalsWindow(this._gameViewController, this._gameParams, this._playLevelParams))
                .Add(asf.CreateShowFieldAnimation(field))
                .Add(asf.CreateBonusMovesAnimation(field, gamePanelView, templateProvider, uiAnimationContainer))
                .Add(asf.CreateReplaceElementAnimation(field, templateProvider))
                .Add(asf.CreateBonusMovesAppearAnimationSystem())
                .Add(asf.CreateAddMovesAnimation(gamePanelView))
                .Add(asf.CreateSwapAnimation(field))
                .Add(asf.CreateShuffleAnimation())
                .Add(asf.CreateHintFeature(field))
                .Add(asf.CreateAnimation())
                .Add(gsf.CreateSelectionView(field))
                .Add(gsf.CreateRemoveElementWithView())
                .Add(vsf.CreateFollowerViewDetach())
                .Add(vsf.CreateRemoveView())
                .Add(gssf.CreateStateEvent(contexts))
                .Add(gssf.CreateUIUpdate())
                .Add(vsf.CreateHideFieldView(field))
                .Add(vsf.CreateFieldViewActive())
                .Add(gssf.CreateAnimationFieldFallLock())
                .Add(gssf.CreateHitAppliedCleanup())
                .Add(gsf.CreateEntityCleanup())
                .Add(gssf.CreateEntityCleanup())
                .Add(isf.CreateEntityCleanup())
                .Add(asf.CreateEntityCleanup())
                .Add(vsf.CreateEntityCleanup());

            // The nested event systems are part of this root, so Execute, Cleanup and TearDown on
            // it reach them too.
            return newGameSystems;
        }

        private void CreatePermanentEntities(Contexts contexts)
        {
            // Marks the single game-data entity and starts its turn counter at zero; turnCount
            // reads this value.
            var gameEntity = contexts.game.CreateEntity();
            gameEntity.isGameData = true;
            gameEntity.AddTurnCounter(0);
        }

        private void UpdateGameplayPauseComponent()
        {
            // Mirrors the holder's pause state into the state context; it dereferences _contexts,
            // so it needs Start to have run.
            this._contexts.state.isGameplayPause = this.isPaused;
        }

        private Exception CreateObjectDisposedException()
        {
            // Uses the runtime type name, so a subclass reports its own name.
            return new ObjectDisposedException(this.GetType().FullName);
        }

        private void LogPauseResume(string methodName, string callerMethodName, string reason)
        {
            // Trace line records the public method, its caller and the reason, for following pause
            // and resume pairs.
            ULog.Trace($"[{nameof(Gameplay)}#{methodName}] by {callerMethodName} due to {reason}");
        }

        /// <summary>
        /// Creates the system through the factory and keeps a reference so ActivateBooster and
        /// CancelBooster can reach it from outside the pipeline.
        /// </summary>
        private IActivateActiveBoosterSystem CreateActivateActiveBooster(IGameStateSystemFactory factory)
        {
            var system = factory.CreateActivateActiveBooster();
            this._activateBooster = system;
            return system;
        }

        private void CheckIsActivateBoosterCreated()
        {
            // Throws until CreateSystems has run, which happens in Start.
            if (this._activateBooster == null)
                throw new InvalidOperationException("Booster activation system hasn't been created yet!");
        }

        private GameState GetState()
        {
            // Falls back to None when contexts are not yet assigned or the state context has no
            // game state component.
            if (this._contexts != null && this._contexts.state.hasGameState)
                return this._contexts.state.gameState.current;

            return GameState.None;
        }
    }
}
