/*
 * Supplies the game-state systems for the Match3 level editor by delegating to a standard
 * GameStateSystemFactory that it builds in its constructor. The constructor takes the entity
 * factory, options, state, game and animation contexts and the random generator, and pulls the
 * game UI controller from the injection container's main scope. It hands all of these to the
 * wrapped factory, so every system created later shares the same objects. Each Create method
 * forwards to that wrapped instance with its arguments and result unchanged, and
 * CreateGameStateSwitch is virtual so a subclass can supply its own switch system. Disposal clears
 * both references, after which no Create call can succeed.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.State;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Bonus;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Fall;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Leave;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.AddMoves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Editor.Match3.Factory
{
    /// <summary>
    /// Фабрика систем для игровых состояний.
    /// </summary>
    public class Match3GameStateSystemFactory : Game.Controller.Factory, IGameStateSystemFactory, IDestroyFactory
    {
        /// <summary>
        /// Kept for the lifetime of the factory and cleared on disposal. Within this class it is
        /// read only once, through its main container, in the constructor.
        /// </summary>
        protected IDependencyInjection _dependencyInjection;
        // так как DependencyInjection не поддерживает составные референсы, то необходимо создавать фабрику через оборачивание другой стандартной фабрики
        protected IGameStateSystemFactory _origin;

        /// <summary>
        /// All arguments except the container go straight into the wrapped factory. The objects
        /// passed here are therefore the ones every created system will work with, and swapping a
        /// context later has no effect on systems built from this factory.
        /// </summary>
        public Match3GameStateSystemFactory(
            [NotNull] IEntityFactory entityFactory,
            [NotNull] IOptions options,
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] IRandomGenerator random,
            [NotNull] IDependencyInjection dependencyInjection)
        {
            _dependencyInjection = dependencyInjection;
            // The main container is the only scope used. Whatever it holds at construction time is
            // what the wrapped factory receives.
            var container = _dependencyInjection.main;

            // The wrapped factory is created exactly once, here, so every Create call on this
            // wrapper reuses it. The UI controller is resolved eagerly, so it must already be
            // registered in the main container when this factory is constructed, not merely before
            // the first Create call.
            _origin = new GameStateSystemFactory(
                container.Resolve<Game.Controller.Gameplay.UI.IGameUIController>(),
                entityFactory,
                options,
                stateContext,
                gameContext,
                animationContext,
                random);
        }

        #region ITutorialLockSystem

        /// <summary>
        /// Создать систему блокировки поля при старте туториала.
        /// </summary>
        public ITutorialLockSystem CreateTutorialLock()
            => _origin.CreateTutorialLock();

        #endregion

        #region IFieldInitializeSystem

        /// <summary>
        /// Like the other undocumented Create methods below, this one only forwards to the wrapped
        /// factory. Any change in behaviour has to be made either in that factory or by replacing
        /// the forward here.
        /// </summary>
        public IGameStateInitializeSystem CreateGameStateInitialize()
            => _origin.CreateGameStateInitialize();

        #endregion

        #region IGameStateSwitchSystems

        /// <summary>
        /// Создать систему переключения игрового состояния.
        /// </summary>
        public virtual IGameStateSwitchSystem CreateGameStateSwitch()
            => _origin.CreateGameStateSwitch();

        #endregion

        #region RequestPlayingGameState

        /// <summary>
        /// Создать систему переключения в состояние Playing.
        /// </summary>
        public IRequestPlayingGameStateSystem CreateRequestPlayingGameState()
            => _origin.CreateRequestPlayingGameState();

        #endregion

        #region IStateEventFactory

        /// <summary>
        /// Создать системы финализации перемещения.
        /// </summary>
        /// <param name="contexts">Контексты.</param>
        public StateEventSystems CreateStateEvent(Contexts contexts)
            => _origin.CreateStateEvent(contexts);

        #endregion

        #region IUIUpdateSystems

        /// <summary>
        /// Forwarded unchanged. The returned system is built inside the wrapped factory, which
        /// already holds the UI controller resolved in the constructor.
        /// </summary>
        public IUIUpdateSystem CreateUIUpdate()
            => _origin.CreateUIUpdate();

        #endregion

        #region IInitializeGameParamsFactory

        /// <summary>
        /// gameParams is passed through as given. This wrapper neither checks it nor stores it.
        /// </summary>
        public IInitializeGameParamsSystem CreateInitializeGameParams(
            IGameParams gameParams)
            => _origin.CreateInitializeGameParams(gameParams);

        #endregion

        #region IPassiveBoosterApplyFactory

        public IPassiveBoosterApplySystem CreatePassiveBoosterApply()
            => _origin.CreatePassiveBoosterApply();

        #endregion

        #region IActivateActiveBoosterFactory

        public IActivateActiveBoosterSystem CreateActivateActiveBooster()
            => _origin.CreateActivateActiveBooster();

        #endregion

        #region ISwitchStateIntentSystemFactory

        public ISwitchStateIntentSystem CreateSwitchStateIntentSystem()
            => _origin.CreateSwitchStateIntentSystem();

        #endregion

        #region IDestroyFactory

        /// <summary>
        /// The class also declares IDestroyFactory, and this method is the one under that region.
        /// Entity cleanup creation still goes to the wrapped factory.
        /// </summary>
        public IEntityCleanupSystem CreateEntityCleanup()
            => _origin.CreateEntityCleanup();

        #endregion

        #region IApplyBonusFactory

        public IApplyBonusSystem CreateApplyBonus()
            => _origin.CreateApplyBonus();

        #endregion

        #region ISelectTargetFactory

        /// <summary>
        /// Returns the wrapped factory's default target selection. This wrapper offers no
        /// alternative selection.
        /// </summary>
        public ISelectTargetSystem CreateDefaultSelectTarget()
            => _origin.CreateDefaultSelectTarget();

        #endregion

        #region IBuildElementFactory

        public IBuildElementSystem CreateBuildElement()
            => _origin.CreateBuildElement();

        #endregion

        #region IReplaceElementFactory

        public IReplaceElementSystem CreateReplaceElement()
            => _origin.CreateReplaceElement();

        #endregion

        #region IApplyBonusLockFactory

        public IApplyBonusLockSystem CreateApplyBonusLock()
            => _origin.CreateApplyBonusLock();

        #endregion

        #region IOutOfMovesFactory

        /// <summary>
        /// Forwarded unchanged, like the casket, hit and animation lock creators that follow.
        /// </summary>
        public ILockLeaveOutOfMovesStateSystem CreateLockLeaveOutOfMovesState()
            => _origin.CreateLockLeaveOutOfMovesState();

        #endregion

        #region IActivateCasketFactory

        public IActivateCasketSystem CreateActivateCasket()
            => _origin.CreateActivateCasket();

        #endregion

        #region ICancelCasketSelectTargetFactory

        public ICancelCasketSelectTargetSystem CreateCancelCasketSelectTarget()
            => _origin.CreateCancelCasketSelectTarget();

        #endregion

        #region IDeferredHitFactory

        public IDeferredHitSystem CreateDeferredHit()
            => _origin.CreateDeferredHit();

        #endregion

        #region IDestroyProcessedHitIntent

        public IDestroyProcessedHitIntentSystem CreateDestroyProcessedHitIntent()
            => _origin.CreateDestroyProcessedHitIntent();

        #endregion

        #region IAnimationEarlyUnlockFactory

        public IAnimationEarlyUnlockSystem CreateAnimationEarlyUnlock()
            => _origin.CreateAnimationEarlyUnlock();

        #endregion

        #region IHitAppliedCleanupFactory

        public IHitAppliedCleanupSystem CreateHitAppliedCleanup()
            => _origin.CreateHitAppliedCleanup();

        #endregion

        #region IAnimationFieldFallLockFactory

        public IAnimationFieldFallLockSystem CreateAnimationFieldFallLock()
            => _origin.CreateAnimationFieldFallLock();

        #endregion

        #region ILeavePauseFactory

        public ILeavePauseSystem CreateLeavePause()
            => _origin.CreateLeavePause();

        #endregion

        #region IAdditionalMovesFactory

        public IAdditionalMovesSystem CreateAdditionalMoves()
            => _origin.CreateAdditionalMoves();

        #endregion

        #region IAddMovesFactory

        /// <summary>
        /// Separate from CreateAdditionalMoves above. Both are forwarded, each to its own method on
        /// the wrapped factory.
        /// </summary>
        public IAddMovesSystem CreateAddMoves()
            => _origin.CreateAddMoves();

        #endregion

        #region GameStateNotify

        /// <summary>
        /// Создать систему уведомления об игровом состоянии.
        /// </summary>
        /// <param name="gameStateTrigger">Триггер для отслеживания событий игрового состояния.</param>
        public IGameStateNotifySystem CreateGameStateNotify(ITriggerable gameStateTrigger)
            => _origin.CreateGameStateNotify(gameStateTrigger);

        #endregion

        #region IBonusMovesActivationIntentFactory

        public IBonusMovesActivationIntentSystem CreateBonusMoveActivationIntent()
            => _origin.CreateBonusMoveActivationIntent();

        #endregion

        #region IBonusMovesCancelActivationFactory

        public IBonusMovesCancelActivationSystem CreateBonusMoveCancelActivation()
            => _origin.CreateBonusMoveCancelActivation();

        #endregion

        /// <summary>
        /// Only the references are dropped. After this runs, any Create call dereferences a null
        /// _origin and throws NullReferenceException.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // The wrapped factory is released by clearing the reference. No Dispose call is made
            // on it here.
            _origin = null;
            _dependencyInjection = null;
        }
    }
}
