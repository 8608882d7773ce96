/*
 * Declares a factory for the core gameplay systems: field creation and generation, color matching
 * and hit resolution, feature locks, swapping, falling, animation, goals and moves, boosters and
 * bonuses, coins, collection, conveyors, followers, shuffling, super combos and notifications.
 * Setup is the only member that receives the entity factory, the game, state, input, animation and
 * view contexts, and the random generator. The Create methods take at most their own extra inputs,
 * such as level data, a field view, a booster applier, a finisher, goals or a trigger. They return
 * interfaces specific to each kind of system, except CreateApplyBoosterLock, which returns a bare
 * Entitas.ISystem.
 */
#nullable enable
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.ChangePosition;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Coin;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Follow;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Goal;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchLock;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Notify;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.State;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.View;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Explode;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Fall;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Selection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Tween;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Support.Random;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Extends the same three base interfaces as IGameStateSystemFactory, so creation and teardown
    /// go through the same contracts for both factories.
    /// </summary>
    public interface IGameSystemFactory : IFactory, System.IDisposable, IDestroyFactory
    {
        /// <summary>
        /// Takes every shared dependency in one call: the entity factory, five separate contexts
        /// and a random generator. No other member receives these; the generic lock builders below
        /// take their context per call instead.
        /// </summary>
        void Setup(
            IEntityFactory entityFactory,
            GameContext gameContext,
            StateContext stateContext,
            InputContext inputContext,
            AnimationContext animationContext,
            ViewContext viewContext,
            IRandomGenerator random);

        /// <summary>
        /// The only member that takes level data; the container is supplied here rather than in
        /// Setup.
        /// </summary>
        IFieldSystem CreateField(ILevelDataContainer levelDataContainer);

        IFillEntryLinesSystem CreateFillEntryLines();

        /// <summary>
        /// checkMatch is fixed when the system is created, so a caller that needs both behaviours
        /// creates two generation systems.
        /// </summary>
        IGenerationSystem CreateGeneration(bool checkMatch);

        IDestroyGeneratedMatchedSystem CreateDestroyGeneratedMatched();

        IMatchedRemoveSystem CreateMatchedRemove();

        IFieldGenerationFeature CreateFieldGenerationFeature();



        // Match

        IMatchByColorSystem CreateMatchByColor(bool auxillary = false);

        IHitMatchedSystem CreateHitMatched();

        IHitMatchAdjacentSystem CreateHitMatchAdjacent();

        IComboHitSystem CreateComboHit();

        ITopDownHitSystem CreateTopDownHit();

        IHitSystem CreateHit();

        IHitFeature CreateHitFeature();

        IMatchComboFeature CreateMatchComboFeature();

        IMatchComboSystem CreateMatchCombo();

        ILineComboActivationSystem CreateLineComboActivation();

        IRadialHitSystem CreateRadialHit();

        IRadialExplosionComboActivateSystem CreateRadialExplosion();

        IExplosiveActivationSystem CreateExplosiveActivation();

        IColorExplosionActivationSystem CreateColorExplosionActivation();

        IHitMatchedGridLockSystem CreateHitMatchedGridLock();

        ISwapMarkerRemoveSystem CreateSwapMarkerRemove();

        // Lock

        IFeatureLockSystem CreateFeatureLock();

        /// <summary>
        /// Builds a lock sub-system for any entity type that is a class implementing
        /// Entitas.IEntity. The context, the matcher and the result share the same TEntity, so the
        /// compiler rejects a matcher for one entity type paired with a context of another.
        /// componentIndex is an Entitas component index for that entity type.
        /// </summary>
        IFeatureLockSubSystem<TEntity> CreateLockByComponent<TEntity>(
            Entitas.IContext<TEntity> context,
            Entitas.IMatcher<TEntity> matcher,
            int componentIndex)
            where TEntity : class, Entitas.IEntity;

        /// <summary>
        /// Has the same shape as CreateLockByComponent, but the entity must implement IIdEntity and
        /// an AnimationId takes the place of the matcher. Only contexts whose entities implement
        /// IIdEntity can be passed.
        /// </summary>
        IFeatureLockSubSystem<TEntity> CreateLockByAnimation<TEntity>(
            Entitas.IContext<TEntity> context,
            AnimationId animationId,
            int componentIndex)
            where TEntity : class, IIdEntity;

        /// <summary>
        /// Uses two independent entity types: the group supplies the locking entities, while the
        /// context, matcher and component index describe the locked ones. The returned sub-system
        /// is typed to the locked entity. Because the type parameters are separate, the group may
        /// come from a different context than the one passed.
        /// </summary>
        IFeatureLockSubSystem<TLockEntity> CreateIndirectLockSubSystem<TLockingEntity, TLockEntity>(
            Entitas.IGroup<TLockingEntity> lockGroup,
            Entitas.IContext<TLockEntity> context,
            Entitas.IMatcher<TLockEntity> matcher,
            int componentIndex)
            where TLockingEntity : class, Entitas.IEntity
            where TLockEntity : class, Entitas.IEntity;

        IAnimationLockSystem CreateAnimationLock();

        IBonusActivationLockSystem CreateBonusActivationLock();

        // Swap

        ISwapFeature CreateSwapFeature();

        IDemandMatchAfterSwapSystem CreateDemandMatchAfterSwap();

        ISwapInputVerifySystem CreateSwapInputVerify();

        ISwapSystem CreateSwap();

        ISwapVerifySystem CreateSwapVerifySystem();

        IComboSwapActivateSystem CreateComboSwapActivate();





        IRemoveElementWithViewSystem CreateRemoveElementWithView();

        IRemoveViewLockSystem CreateRemoveViewLock();





        IEntryFallSystem CreateEntryFall();

        IFallSystem CreateFall();

        ITurnCounterSystem CreateTurnCounter();

        IComboDestroyAnimationSystem CreateComboDestroyAnimation();

        IFallAnimationSystem CreateFallAnimation();

        /// <summary>
        /// One of two members that take an IFieldView, together with CreateChangePosition; the view
        /// is bound when the system is created.
        /// </summary>
        ISelectionViewSystem CreateSelectionView(IFieldView fieldView);

        IRenderPositionLockSystem CreateRenderPositionLock();

        IFieldIdleSystem CreateFieldIdle();

        IAnimationUpdateSystem CreateAnimationUpdate();

        IGoalHandlerSystem CreateGoalHandler();

        IOutOfMovesSystem CreateOutOfMoves();

        INotifyOutOfMovesSystem CreateNotifyOutOfMoves();

        INotifyGoalsCompletedSystem CreateNotifyGoalsCompleted();

        IBonusActivationSystem CreateBonusActivation();

        IBonusMovesActivationSystem CreateBonusMovesActivation();

        /// <summary>
        /// The finisher is supplied per call, so the caller chooses which IGameplayFinisher the
        /// finish system receives.
        /// </summary>
        IFinishGameSystem CreateFinishGame(IGameplayFinisher finisher);

        /// <summary>
        /// This member and three others each take an IApplyBooster. Nothing in the signatures ties
        /// them to one instance, so the caller must pass the same object to all four if they are to
        /// act on one booster application.
        /// </summary>
        ICancelBoosterApplySystem CreateCancelBoosterApply(IApplyBooster applyBooster);

        ICancelBoosterByStateSystem CreateCancelBoosterByState(IApplyBooster applyBooster);

        ISpendBoosterApplySystem CreateSpendBoosterApply(IApplyBooster applyBooster);

        IBonusMoveSpendSystem CreateBonusMoveSpend();

        IApplyBonusMovesSystem CreateApplyBonusMoves();

        IApplyBoosterHammerSystem CreateApplyBoosterHammer();

        /// <summary>
        /// The accumulate and activate systems each take the IAccumulativeBonus at creation;
        /// passing the same instance to both is up to the caller.
        /// </summary>
        IAccumulativeBonusAccumulateSystem CreateAccumulativeBonusAccumulateSystem(IAccumulativeBonus accumulativeBonus);

        IAccumulativeBonusActivateSystem CreateAccumulativeBonusActivateSystem(IAccumulativeBonus accumulativeBonus);

        /// <summary>
        /// Returns a plain Entitas.ISystem instead of a dedicated interface, so callers can only
        /// treat the result as a generic Entitas system.
        /// </summary>
        Entitas.ISystem CreateApplyBoosterLock();

        IBoosterValidationSystem CreateBoosterValidation(IApplyBooster applyBooster);

        IDestroyCollectedSystem CreateCollectDestroy();

        ICoinCountingSystem CreateCoinCounting();

        /// <summary>
        /// Takes the IGameParams at creation, the same parameter type that
        /// IGameStateSystemFactory.CreateInitializeGameParams receives.
        /// </summary>
        IGoalsCompletedAddCoinsSystem CreateGoalsCompletedAddCoins(IGameParams gameParams);

        IHitSubstrateSystem CreateHitSubstrate();

        ICollectStatuetteSystem CreateCollectStatuette();

        ICollectReachedBottomSystem CreateCollectReachedBottom();

        ISwapAnimationLockSystem CreateSwapAnimationLock();

        IActivationLockSystem CreateActivationLock();

        IRenderPositionSystem CreateRenderPosition();

        IRenderViewPositionSystem CreateRenderViewPosition();

        IFollowerPositionUpdateSystem CreateFollowerPositionUpdate();

        IFollowerViewAttachSystem CreateFollowerViewAttach();

        IFollowerAttachSystem CreateFollowerAttach();

        ISelectTargetLockSystem CreateSelectTargetLock();

        IApplyOutOfMovesSystem CreateApplyOutOfMoves();

        ILeaveOutOfMovesStateSystem CreateLeaveOutOfMovesState();

        IReady2LeaveOutOfMovesStateSystem CreateReady2LeaveOutOfMovesState();

        IConveyorStartSystem CreateConveyorStart();

        IConveyorStartVerifySystem CreateConveyorStartVerify();

        IStopConveyorSystem CreateConveyorStop();

        IConveyorMoveSystem CreateConveyorMove();

        IChangePositionSystem CreateChangePosition(IFieldView fieldView);

        IFindAvailablePlayerActionsIntentSystem CreateFindAvailablePlayerActionsIntent();

        IFindAvailablePlayerActionsFeature CreateFindAvailablePlayerActionsFeature();

        IShuffleSystem CreateShuffle();

        IShuffleMatchDemandSystem CreateShuffleMatchDemand();

        IShuffleFeature CreateShuffleFeature();

        IPotentialSwapSystem CreatePotentialSwap();

        ISwapInputClearSystem CreateSwapInputClear();

        ICasketHealthLossHandleSystem CreateCasketHealthLossHandle();

        IHealthLossHandleSystem CreateHealthLossHandle();

        IResetByMoveSelectionSystem CreateResetByMove();

        ISuperComboApplySystem CreateSuperComboApply();

        IExplodeSystem CreateExplode();

        ISuperComboSetupLightningSystem CreateSuperComboSetupLightning();

        ISuperComboActivateSystem CreateSuperComboActivate();

        /// <summary>
        /// The trigger type is fully qualified and nullable, so null is a valid argument;
        /// CreateFieldIdleNotify below takes its trigger the same way.
        /// </summary>
        ISwapNotifySystem CreateSwapNotify(Game.View.UI.Interaction.Trigger? swapTrigger);

        IFieldIdleNotifySystem CreateFieldIdleNotify(Game.View.UI.Interaction.Trigger? fieldIdleTrigger);

        /// <summary>
        /// The goals are passed as an IModelList of IGoal at creation, so the marking system is
        /// bound to the list given here.
        /// </summary>
        IGoalElementMarkSystem CreateGoalElementMarkSystem(IModelList<Model.Goal.IGoal> goals);

    }
}
