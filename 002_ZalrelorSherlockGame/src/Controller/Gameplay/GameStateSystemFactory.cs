/*
 * Builds the state-side entity systems for a gameplay session: each Create method returns a new
 * system wired to dependencies captured once in the constructor. Nearly every system receives the
 * same StateContext instance, and some also get the GameContext, AnimationContext, entity factory,
 * options or random generator. Systems made by separate calls therefore work on shared context
 * objects rather than private copies. Nothing is cached, so the caller decides how many of each
 * system exist and in what order they are registered. DoManagedDispose releases the stored
 * dependencies, so the Create methods are meant to be called before disposal.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.State;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.AddMoves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Bonus;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Fall;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Leave;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

// ReSharper disable RedundantNameQualifier
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Implements IGameStateSystemFactory on top of the Factory base class and overrides its
    /// managed-dispose hook at the end of the class.
    /// </summary>
    public class GameStateSystemFactory : Factory, IGameStateSystemFactory
    {
        /// <summary>
        /// Used only by the UI update system; DoManagedDispose leaves this reference in place.
        /// </summary>
        private IGameUIController _gameUIController;
        private IEntityFactory _entityFactory;
        private IOptions _options;
        private GameContext _gameContext;
        /// <summary>
        /// Passed to every system built here except the state event systems, which take a Contexts
        /// object from the caller instead.
        /// </summary>
        private StateContext _stateContext;
        /// <summary>
        /// Consumed only by the apply-bonus lock, the out-of-moves leave lock and the early
        /// animation unlock systems.
        /// </summary>
        private AnimationContext _animationContext;
        /// <summary>
        /// Consumed only by the default target selection and element building systems.
        /// </summary>
        private IRandomGenerator _random;

        /// <summary>
        /// Stores the dependencies for later Create calls. gameUIController, entityFactory,
        /// options, stateContext, gameContext and random throw ArgumentNullException when null, so
        /// a missing dependency fails at construction instead of inside a system built later.
        /// </summary>
        public GameStateSystemFactory([NotNull] IGameUIController gameUIController,
            [NotNull] IEntityFactory entityFactory,
            [NotNull] IOptions options,
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] IRandomGenerator random)
        {
            if (gameUIController == null)
                throw new ArgumentNullException(nameof(gameUIController));
            if (entityFactory == null)
                throw new ArgumentNullException(nameof(entityFactory));
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));
            if (random == null)
                throw new ArgumentNullException(nameof(random));

            // Fields are assigned only after the checks above pass.
            _gameUIController = gameUIController;
            _entityFactory = entityFactory;
            _options = options;
            _stateContext = stateContext;
            _gameContext = gameContext;
            _animationContext = animationContext;
            _random = random;
        }

        #region IGameStateRepository impl

        /// <summary>
        /// Each of these game state builders hands the new system only the shared state context.
        /// </summary>
        public ITutorialLockSystem CreateTutorialLock() =>
            new TutorialLockSystem(_stateContext);

        /// <summary>
        /// One of the few systems that receives the state, game and animation contexts together.
        /// </summary>
        public IApplyBonusLockSystem CreateApplyBonusLock() => new ApplyBonusLockSystem(_stateContext, _gameContext, _animationContext);

        public IGameStateInitializeSystem CreateGameStateInitialize() =>
            new GameStateInitializeSystem(_stateContext);

        public IGameStateSwitchSystem CreateGameStateSwitch() => new GameStateSwitchSystem(_stateContext);

        public IRequestPlayingGameStateSystem CreateRequestPlayingGameState() => new RequestPlayingGameStateSystem(_stateContext);

        /// <summary>
        /// Unlike the other builders, this one uses the caller's Contexts instead of the captured
        /// fields, so the event systems follow whatever context set is passed in.
        /// </summary>
        public StateEventSystems CreateStateEvent(Contexts contexts)
        {
            // A null argument throws here, before any system is constructed.
            if (contexts == null)
                throw new ArgumentNullException(nameof(contexts));

            return new StateEventSystems(contexts);
        }

        #endregion

        #region IUIRepository impl

        /// <summary>
        /// Pairs the UI controller with the state context, which makes it the only builder that
        /// needs the UI controller.
        /// </summary>
        public IUIUpdateSystem CreateUIUpdate() => new UIUpdateSystem(_gameUIController, _stateContext);

        #endregion

        #region IBoardRepository impl

        /// <summary>
        /// gameParams is passed through unchecked, alongside the stored options, so each call can
        /// initialise the state from a different parameter set.
        /// </summary>
        public IInitializeGameParamsSystem CreateInitializeGameParams(IGameParams gameParams) =>
            new InitializeGameParamsSystem(_options, gameParams, _stateContext);

        #endregion

        #region IBoosterRepository impl

        public IPassiveBoosterApplySystem CreatePassiveBoosterApply() => new PassiveBoosterApplySystem(_stateContext);

        public IActivateActiveBoosterSystem CreateActivateActiveBooster() =>
            new ActivateActiveBoosterSystem(_stateContext);

        #endregion

        #region IBuyAndUpgradeRepository impl

        /// <summary>
        /// Receives both the state and game contexts, so the intent system can reach the board-side
        /// data as well as the state data.
        /// </summary>
        public ISwitchStateIntentSystem CreateSwitchStateIntentSystem() =>
            new SwitchStateIntentSystem(_stateContext, _gameContext);

        #endregion

        #region IEntityRepository impl

        public IEntityCleanupSystem CreateEntityCleanup() => new StateEntityCleanupSystem(_stateContext);

        #endregion

        #region ITargetRepository impl

        public IApplyBonusSystem CreateApplyBonus() => new ApplyBonusSystem(_stateContext);

        /// <summary>
        /// Given the random generator as well as both contexts, so target choice can draw on random
        /// values.
        /// </summary>
        public ISelectTargetSystem CreateDefaultSelectTarget() =>
            new DefaultSelectTargetSystem(_stateContext, _gameContext, _random);

        #endregion

        #region IBuildRepository impl

        /// <summary>
        /// Combines the entity factory and random generator with the state context; it is the only
        /// builder that uses the entity factory.
        /// </summary>
        public IBuildElementSystem CreateBuildElement() =>
            new BuildElementSystem(_entityFactory, _random, _stateContext);

        #endregion

        #region IReplaceRepository impl

        public IReplaceElementSystem CreateReplaceElement() => new ReplaceElementSystem(_stateContext, _gameContext);

        #endregion

        #region ILockRepository impl

        /// <summary>
        /// Gets the animation context, which the out-of-moves leave lock uses together with the
        /// state context.
        /// </summary>
        public ILockLeaveOutOfMovesStateSystem CreateLockLeaveOutOfMovesState() =>
            new LockLeaveOutOfMovesStateSystem(_stateContext, _animationContext);

        #endregion

        #region ICasketRepository impl

        /// <summary>
        /// The argument order here is game context first, then state context, which is the reverse
        /// of most other builders.
        /// </summary>
        public IActivateCasketSystem CreateActivateCasket() =>
            new ActivateCasketSystem(_gameContext, _stateContext);

        public ICancelCasketSelectTargetSystem CreateCancelCasketSelectTarget() =>
            new CancelCasketSelectTargetSystem(_stateContext);

        #endregion

        #region IHitRepository impl

        /// <summary>
        /// Needs the game context in addition to the state context, like the replace, casket and
        /// fall-lock builders.
        /// </summary>
        public IDeferredHitSystem CreateDeferredHit() => new DeferredHitSystem(_stateContext, _gameContext);

        public IDestroyProcessedHitIntentSystem CreateDestroyProcessedHitIntent() =>
            new DestroyProcessedHitIntentSystem(_stateContext);

        /// <summary>
        /// Another consumer of the animation context, alongside the two lock systems above.
        /// </summary>
        public IAnimationEarlyUnlockSystem CreateAnimationEarlyUnlock() =>
            new AnimationEarlyUnlockSystem(_stateContext, _animationContext);

        public IHitAppliedCleanupSystem CreateHitAppliedCleanup() => new HitAppliedCleanupSystem(_stateContext);

        #endregion

        #region IFallRepository impl

        /// <summary>
        /// Despite its animation-lock role, this system receives the game context rather than the
        /// animation context.
        /// </summary>
        public IAnimationFieldFallLockSystem CreateAnimationFieldFallLock() =>
            new AnimationFieldFallLockSystem(_stateContext, _gameContext);

        #endregion

        #region ILeaveRepository impl

        /// <summary>
        /// Only the state context is needed to build the leave pause system.
        /// </summary>
        public ILeavePauseSystem CreateLeavePause() => new LeavePauseSystem(_stateContext);

        #endregion

        #region IMovesRepository impl

        /// <summary>
        /// Both moves builders take only the state context, and each call returns a new,
        /// independent instance.
        /// </summary>
        public IAdditionalMovesSystem CreateAdditionalMoves() =>
            new AdditionalMovesSystem(_stateContext);

        public IAddMovesSystem CreateAddMoves() => new AddMovesSystem(_stateContext);

        #endregion

        #region IStateNotifyRepository impl

        /// <summary>
        /// The trigger is supplied per call rather than stored, so separate notify systems can be
        /// bound to different triggers.
        /// </summary>
        public IGameStateNotifySystem CreateGameStateNotify(ITriggerable gameStateTrigger) =>
            new GameStateNotifySystem(_stateContext, gameStateTrigger);

        #endregion
        
        #region IActivateRepository impl

        /// <summary>
        /// Bonus-move activation needs both contexts, while the cancel system below needs only the
        /// state context.
        /// </summary>
        public IBonusMovesActivationIntentSystem CreateBonusMoveActivationIntent() =>
            new BonusMovesActivationIntentSystem(_stateContext, _gameContext);

        public IBonusMovesCancelActivationSystem CreateBonusMoveCancelActivation() =>
            new BonusMovesCancelActivationSystem(_stateContext);

        #endregion

        /// <summary>
        /// Releases the stored dependencies. A Create call made afterwards would pass nulls into
        /// the new system, so the factory should not be used once disposed.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _entityFactory = null;
            _options = null;
            _stateContext = null;
            _gameContext = null;
            _animationContext = null;
            _random = null;
        }
    }
}
