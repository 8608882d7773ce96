/*
 * Builds the gameplay systems for a match-3 field by handing every request to an inner
 * GameSystemFactory that it creates itself. The constructor builds that inner factory from the
 * same UI controller, animation factory, dependency container and animation time provider it
 * receives. Setup and each Create method then pass their arguments through unchanged and return
 * the inner factory's result without wrapping or post-processing it. The inner factory is the one
 * piece of state, and this class owns it: it is built in the constructor, used by every forwarding
 * call, and disposed and cleared in DoManagedDispose. After disposal any forwarding call
 * dereferences a null reference.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.ChangePosition;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Coin;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Follow;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Goal;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchLock;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Notify;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.View;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Explode;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Fall;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Selection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Editor.Match3.Factory
{
    /// <summary>
    /// Implements both factory interfaces by delegation only. The dependency-injection base class
    /// receives the same container that is given to the inner factory, so both work against one
    /// container instance.
    /// </summary>
    public class Match3GameSystemFactory : FactoryByDependencyInjection, IGameSystemFactory, IDestroyFactory
    {
        /// <summary>
        /// Owned inner factory that every member forwards to. It is set only in the constructor and
        /// cleared only in DoManagedDispose. Because it is not readonly, disposal can null it, and
        /// from then on each forwarding call throws a NullReferenceException.
        /// </summary>
        private IGameSystemFactory _origin;

        /// <summary>
        /// All four dependencies are annotated NotNull for static analysis. The constructor itself
        /// performs no null check: it passes them straight on, so any null handling is left to the
        /// base class and the inner factory.
        /// </summary>
        public Match3GameSystemFactory(
            [NotNull] IGameUIController gameUIController,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IDependencyInjection dependencyInjection,
            [NotNull] IAnimationTimeProvider animationTimeProvider) : base(dependencyInjection)
        {
            // The inner factory is created directly here, not resolved from the container, so this
            // class alone decides its concrete type. The arguments are passed in the same order as
            // the constructor's own parameters.
            this._origin = new GameSystemFactory(gameUIController, animationFactory, dependencyInjection,
                animationTimeProvider);
        }

        /// <summary>
        /// Passes the entity factory, all five contexts and the random generator to the inner
        /// factory in one call. This class keeps none of them, so whatever the Create methods need
        /// from these contexts must already be held by the inner factory.
        /// </summary>
        public void Setup(IEntityFactory entityFactory, GameContext gameContext, StateContext stateContext,
            InputContext inputContext, AnimationContext animationContext, ViewContext viewContext, IRandomGenerator random) =>
            this._origin.Setup(entityFactory, gameContext, stateContext, inputContext, animationContext, viewContext, random);

        /// <summary>
        /// Like every Create method below, this returns the inner factory's result as it is. A null
        /// or a new instance on each call therefore depends entirely on the inner factory.
        /// </summary>
        public IEntityCleanupSystem CreateEntityCleanup() =>
            this._origin.CreateEntityCleanup();

        /// <summary>
        /// The level data container passes through as the only argument, so whatever field layout
        /// the inner factory reads comes from it alone.
        /// </summary>
        public IFieldSystem CreateField(ILevelDataContainer levelDataContainer) => this._origin.CreateField(levelDataContainer);

        public IFillEntryLinesSystem CreateFillEntryLines() => this._origin.CreateFillEntryLines();

        /// <summary>
        /// The checkMatch flag is forwarded unchanged, and this class adds no branching of its own
        /// on its value.
        /// </summary>
        public IGenerationSystem CreateGeneration(bool checkMatch) => this._origin.CreateGeneration(checkMatch);

        public IDestroyGeneratedMatchedSystem CreateDestroyGeneratedMatched() => this._origin.CreateDestroyGeneratedMatched();

        public IMatchedRemoveSystem CreateMatchedRemove() => this._origin.CreateMatchedRemove();

        public IFieldGenerationFeature CreateFieldGenerationFeature() => this._origin.CreateFieldGenerationFeature();

        /// <summary>
        /// The auxillary flag is passed through as given. Its spelling follows the interface, so
        /// renaming it here alone would break nothing at compile time but would diverge from the
        /// other implementation.
        /// </summary>
        public IMatchByColorSystem CreateMatchByColor(bool auxillary) => this._origin.CreateMatchByColor(auxillary);

        public IHitMatchedSystem CreateHitMatched() => this._origin.CreateHitMatched();

        public IHitMatchAdjacentSystem CreateHitMatchAdjacent() => this._origin.CreateHitMatchAdjacent();

        public IComboHitSystem CreateComboHit() => this._origin.CreateComboHit();

        public ITopDownHitSystem CreateTopDownHit() => this._origin.CreateTopDownHit();

        public IHitSystem CreateHit() => this._origin.CreateHit();

        public IHitFeature CreateHitFeature() => this._origin.CreateHitFeature();

        public IMatchComboFeature CreateMatchComboFeature() => this._origin.CreateMatchComboFeature();

        public IMatchComboSystem CreateMatchCombo() => this._origin.CreateMatchCombo();

        public ILineComboActivationSystem CreateLineComboActivation() => this._origin.CreateLineComboActivation();

        public IRadialHitSystem CreateRadialHit() => this._origin.CreateRadialHit();

        public IRadialExplosionComboActivateSystem CreateRadialExplosion() => this._origin.CreateRadialExplosion();

        public IExplosiveActivationSystem CreateExplosiveActivation() => this._origin.CreateExplosiveActivation();

        public IColorExplosionActivationSystem CreateColorExplosionActivation() =>
            this._origin.CreateColorExplosionActivation();

        public IHitMatchedGridLockSystem CreateHitMatchedGridLock() => this._origin.CreateHitMatchedGridLock();

        public ISwapMarkerRemoveSystem CreateSwapMarkerRemove() => this._origin.CreateSwapMarkerRemove();

        public IFeatureLockSystem CreateFeatureLock() => this._origin.CreateFeatureLock();

        /// <summary>
        /// The type argument is inferred from the context and matcher arguments, so the inner
        /// factory's generic method is called with the same TTargetEntity. The class and IEntity
        /// constraints must match the interface declaration for this override to compile.
        /// </summary>
        public IFeatureLockSubSystem<TTargetEntity> CreateLockByComponent<TTargetEntity>(IContext<TTargetEntity> context,
            IMatcher<TTargetEntity> matcher, int componentIndex) where TTargetEntity : class, IEntity =>
            this._origin.CreateLockByComponent(context, matcher, componentIndex);

        /// <summary>
        /// Forwards with TEntity inferred from the context argument. The IIdEntity constraint here
        /// is stricter than the IEntity constraint on the other lock helpers, and it must stay in
        /// step with the interface.
        /// </summary>
        public IFeatureLockSubSystem<TEntity> CreateLockByAnimation<TEntity>(IContext<TEntity> context,
            AnimationId animationId, int componentIndex) where TEntity : class, IIdEntity =>
            this._origin.CreateLockByAnimation(context, animationId, componentIndex);

        /// <summary>
        /// Both type arguments are inferred: TLockByEntity from the lock group and TLockingEntity
        /// from the context and matcher. The group belongs to one entity type and the locked
        /// entities to another, and the component index is forwarded untouched.
        /// </summary>
        public IFeatureLockSubSystem<TLockingEntity> CreateIndirectLockSubSystem<TLockByEntity, TLockingEntity>(
            IGroup<TLockByEntity> lockGroup, IContext<TLockingEntity> context, IMatcher<TLockingEntity> matcher,
            int componentIndex)
            where TLockByEntity : class, IEntity where TLockingEntity : class, IEntity =>
            this._origin.CreateIndirectLockSubSystem(lockGroup, context, matcher, componentIndex);

        public IAnimationLockSystem CreateAnimationLock() => this._origin.CreateAnimationLock();

        public IBonusActivationLockSystem CreateBonusActivationLock() => this._origin.CreateBonusActivationLock();

        public ISwapFeature CreateSwapFeature() => this._origin.CreateSwapFeature();

        public IDemandMatchAfterSwapSystem CreateDemandMatchAfterSwap() => this._origin.CreateDemandMatchAfterSwap();

        public ISwapInputVerifySystem CreateSwapInputVerify() => this._origin.CreateSwapInputVerify();

        public ISwapSystem CreateSwap() => this._origin.CreateSwap();

        public ISwapVerifySystem CreateSwapVerifySystem() => this._origin.CreateSwapVerifySystem();

        public IComboSwapActivateSystem CreateComboSwapActivate() => this._origin.CreateComboSwapActivate();

        public IRemoveElementWithViewSystem CreateRemoveElementWithView() => this._origin.CreateRemoveElementWithView();

        public IRemoveViewLockSystem CreateRemoveViewLock() => this._origin.CreateRemoveViewLock();

        public IEntryFallSystem CreateEntryFall() => this._origin.CreateEntryFall();

        public IFallSystem CreateFall() => this._origin.CreateFall();

        public ITurnCounterSystem CreateTurnCounter() => this._origin.CreateTurnCounter();

        public IComboDestroyAnimationSystem CreateComboDestroyAnimation() => this._origin.CreateComboDestroyAnimation();

        public IFallAnimationSystem CreateFallAnimation() => this._origin.CreateFallAnimation();

        /// <summary>
        /// The field view is not stored here. It reaches only the system built by this call, so
        /// each call can bind a different view.
        /// </summary>
        public ISelectionViewSystem CreateSelectionView(IFieldView fieldView) => this._origin.CreateSelectionView(fieldView);

        public IRenderPositionLockSystem CreateRenderPositionLock() => this._origin.CreateRenderPositionLock();

        public IFieldIdleSystem CreateFieldIdle() => this._origin.CreateFieldIdle();

        public IAnimationUpdateSystem CreateAnimationUpdate() => this._origin.CreateAnimationUpdate();

        public IGoalHandlerSystem CreateGoalHandler() => this._origin.CreateGoalHandler();

        public IOutOfMovesSystem CreateOutOfMoves() => this._origin.CreateOutOfMoves();

        public INotifyOutOfMovesSystem CreateNotifyOutOfMoves() => this._origin.CreateNotifyOutOfMoves();

        public INotifyGoalsCompletedSystem CreateNotifyGoalsCompleted() => this._origin.CreateNotifyGoalsCompleted();

        public IBonusActivationSystem CreateBonusActivation() => this._origin.CreateBonusActivation();

        public IBonusMovesActivationSystem CreateBonusMovesActivation() => this._origin.CreateBonusMovesActivation();

        /// <summary>
        /// The finisher is handed straight to the inner factory, so the system it returns holds
        /// whatever finisher was given on this call.
        /// </summary>
        public IFinishGameSystem CreateFinishGame(IGameplayFinisher finisher) => this._origin.CreateFinishGame(finisher);

        /// <summary>
        /// Each booster-related Create method takes its IApplyBooster per call instead of through
        /// Setup. Different systems can therefore be built around different booster instances.
        /// </summary>
        public ICancelBoosterApplySystem CreateCancelBoosterApply(IApplyBooster applyBooster) =>
            this._origin.CreateCancelBoosterApply(applyBooster);

        public ICancelBoosterByStateSystem CreateCancelBoosterByState(IApplyBooster applyBooster) =>
            this._origin.CreateCancelBoosterByState(applyBooster);

        public ISpendBoosterApplySystem CreateSpendBoosterApply(IApplyBooster applyBooster) =>
            this._origin.CreateSpendBoosterApply(applyBooster);

        public IBonusMoveSpendSystem CreateBonusMoveSpend() => this._origin.CreateBonusMoveSpend();

        public IApplyBonusMovesSystem CreateApplyBonusMoves() => this._origin.CreateApplyBonusMoves();

        public IApplyBoosterHammerSystem CreateApplyBoosterHammer() => this._origin.CreateApplyBoosterHammer();

        /// <summary>
        /// The accumulative bonus model is supplied per call, as it is for the matching activate
        /// method below. Passing the same instance to both is what lets the two resulting systems
        /// share that model's state.
        /// </summary>
        public IAccumulativeBonusAccumulateSystem CreateAccumulativeBonusAccumulateSystem(
            IAccumulativeBonus accumulativeBonus) =>
            this._origin.CreateAccumulativeBonusAccumulateSystem(accumulativeBonus);

        public IAccumulativeBonusActivateSystem CreateAccumulativeBonusActivateSystem(
            IAccumulativeBonus accumulativeBonus) =>
            this._origin.CreateAccumulativeBonusActivateSystem(accumulativeBonus);

        /// <summary>
        /// Unlike its neighbours, this method is typed as the plain Entitas ISystem, so callers get
        /// no more specific interface than the inner factory exposes for it.
        /// </summary>
        public ISystem CreateApplyBoosterLock() => this._origin.CreateApplyBoosterLock();

        public IBoosterValidationSystem CreateBoosterValidation(IApplyBooster applyBooster) =>
            this._origin.CreateBoosterValidation(applyBooster);

        public IDestroyCollectedSystem CreateCollectDestroy() => this._origin.CreateCollectDestroy();

        public ICoinCountingSystem CreateCoinCounting() => this._origin.CreateCoinCounting();

        /// <summary>
        /// The game parameters are forwarded per call, and this class holds no copy of them between
        /// calls.
        /// </summary>
        public IGoalsCompletedAddCoinsSystem CreateGoalsCompletedAddCoins(IGameParams gameParams) =>
            this._origin.CreateGoalsCompletedAddCoins(gameParams);

        public IHitSubstrateSystem CreateHitSubstrate() => this._origin.CreateHitSubstrate();

        public ICollectStatuetteSystem CreateCollectStatuette() => this._origin.CreateCollectStatuette();

        public ICollectReachedBottomSystem CreateCollectReachedBottom() => this._origin.CreateCollectReachedBottom();

        public ISwapAnimationLockSystem CreateSwapAnimationLock() => this._origin.CreateSwapAnimationLock();

        public IRenderPositionSystem CreateRenderPosition() => this._origin.CreateRenderPosition();

        public IRenderViewPositionSystem CreateRenderViewPosition() => this._origin.CreateRenderViewPosition();

        public IFollowerPositionUpdateSystem CreateFollowerPositionUpdate() => this._origin.CreateFollowerPositionUpdate();

        public IFollowerViewAttachSystem CreateFollowerViewAttach() => this._origin.CreateFollowerViewAttach();

        public IFollowerAttachSystem CreateFollowerAttach() => this._origin.CreateFollowerAttach();

        public ISelectTargetLockSystem CreateSelectTargetLock() => this._origin.CreateSelectTargetLock();

        public IApplyOutOfMovesSystem CreateApplyOutOfMoves() => this._origin.CreateApplyOutOfMoves();

        public ILeaveOutOfMovesStateSystem CreateLeaveOutOfMovesState() => this._origin.CreateLeaveOutOfMovesState();

        public IReady2LeaveOutOfMovesStateSystem CreateReady2LeaveOutOfMovesState() =>
            this._origin.CreateReady2LeaveOutOfMovesState();

        public IConveyorStartSystem CreateConveyorStart() => this._origin.CreateConveyorStart();

        public IConveyorStartVerifySystem CreateConveyorStartVerify() => this._origin.CreateConveyorStartVerify();

        public IStopConveyorSystem CreateConveyorStop() => this._origin.CreateConveyorStop();

        public IConveyorMoveSystem CreateConveyorMove() => this._origin.CreateConveyorMove();

        /// <summary>
        /// The field view travels only with this call, as it does in CreateSelectionView. Two
        /// systems built from separate calls may therefore refer to different views.
        /// </summary>
        public IChangePositionSystem CreateChangePosition(IFieldView fieldView) => this._origin.CreateChangePosition(fieldView);

        public IFindAvailablePlayerActionsIntentSystem CreateFindAvailablePlayerActionsIntent() =>
            this._origin.CreateFindAvailablePlayerActionsIntent();

        public IFindAvailablePlayerActionsFeature CreateFindAvailablePlayerActionsFeature() =>
            this._origin.CreateFindAvailablePlayerActionsFeature();

        public IShuffleSystem CreateShuffle() => this._origin.CreateShuffle();

        public IShuffleMatchDemandSystem CreateShuffleMatchDemand() => this._origin.CreateShuffleMatchDemand();

        public IShuffleFeature CreateShuffleFeature() => this._origin.CreateShuffleFeature();

        public IPotentialSwapSystem CreatePotentialSwap() => this._origin.CreatePotentialSwap();

        public ISwapInputClearSystem CreateSwapInputClear() => this._origin.CreateSwapInputClear();

        public ICasketHealthLossHandleSystem CreateCasketHealthLossHandle() => this._origin.CreateCasketHealthLossHandle();

        public IHealthLossHandleSystem CreateHealthLossHandle() => this._origin.CreateHealthLossHandle();

        public IResetByMoveSelectionSystem CreateResetByMove() => this._origin.CreateResetByMove();

        public IActivationLockSystem CreateActivationLock() => this._origin.CreateActivationLock();

        public ISuperComboApplySystem CreateSuperComboApply() => this._origin.CreateSuperComboApply();

        public IExplodeSystem CreateExplode() => this._origin.CreateExplode();

        public ISuperComboSetupLightningSystem CreateSuperComboSetupLightning() => this._origin.CreateSuperComboSetupLightning();

        public ISuperComboActivateSystem CreateSuperComboActivate() => this._origin.CreateSuperComboActivate();

        /// <summary>
        /// The swap trigger is forwarded as given, so the caller keeps the same Trigger instance
        /// the returned system uses. The field-idle trigger below is passed through in the same
        /// way.
        /// </summary>
        public ISwapNotifySystem CreateSwapNotify(Trigger swapTrigger) => this._origin.CreateSwapNotify(swapTrigger);

        public IFieldIdleNotifySystem CreateFieldIdleNotify(Trigger fieldIdleTrigger) =>
            this._origin.CreateFieldIdleNotify(fieldIdleTrigger);

        /// <summary>
        /// The goal list is passed by reference to the inner factory. Changes the caller makes to
        /// that IModelList later are outside this class's control.
        /// </summary>
        public IGoalElementMarkSystem CreateGoalElementMarkSystem(IModelList<IGoal> goals) =>
            this._origin.CreateGoalElementMarkSystem(goals);

        /// <summary>
        /// Releases the single resource this class owns. Every system already returned by a
        /// forwarding call stays with whoever requested it and is not disposed here.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // The null-conditional makes a second run of this method a no-op, since the field is
            // already null after the first.
            this._origin?.Dispose();
            // Clearing the field drops the reference to the disposed inner factory. A later
            // forwarding call then fails with a null dereference instead of reaching a disposed
            // object.
            this._origin = null;
        }
    }
}
