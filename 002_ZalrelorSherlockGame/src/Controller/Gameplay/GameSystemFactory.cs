/*
 * Builds the gameplay systems and features of the match-three board, each one wired to the Entitas
 * contexts, shared services and container-resolved objects it needs. Setup happens in two steps:
 * the constructor stores the UI controller, animation factory and animation time provider, and
 * Setup later supplies the entity factory, the five contexts and the random generator. Only after
 * Setup does the base class record completion. Every Create method first calls
 * CheckIsSetupCompleted and then either constructs its system directly or resolves it from the
 * container. Feature objects receive this factory so they can build their own subsystems through
 * it.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	using Zalrelor.Sherlock.Game.Component.DepencyInjection;
	using Zalrelor.Sherlock.Game.Component.Manager;
	using Zalrelor.Sherlock.Game.Component.Manager.Time;
	using Zalrelor.Sherlock.Game.Controller.Application;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchLock;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Destroy;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Fall;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Selection;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Tween;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Goal;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Notify;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.View;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Explode;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.ChangePosition;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Follow;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.SuperCombo;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.AccumulativeBonus;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Coin;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect;
	using Zalrelor.Sherlock.Game.Controller.Window;
	using Zalrelor.Sherlock.Game.Controller.Options;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
	using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
	using Zalrelor.Sherlock.Game.Model;
	using Zalrelor.Sherlock.Game.Model.Goal;
	using Zalrelor.Sherlock.Game.Model.Options;
	using Zalrelor.Sherlock.Game.Model.Gameplay;
	using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
	using Zalrelor.Sherlock.Support.Random;
	using Zalrelor.Sherlock.Game.Component.Tween;
	using Zalrelor.Sherlock.Game.View.UI.Interaction;
	using Zalrelor.Sherlock.Game.View.Gameplay.Field;
	using JetBrains.Annotations;

	/// <summary>
	/// Фабрика игровых систем.
	/// </summary>
	public class GameSystemFactory : FactoryByDependencyInjection, IGameSystemFactory
	{
		#region Fields

		/// <summary>
		/// Set only by Setup, so this and the other context fields below stay null until Setup
		/// runs. Most Create methods pass this game context to the system they build.
		/// </summary>
		private GameContext _gameContext;
		private StateContext _stateContext;
		private InputContext _inputContext;
		private AnimationContext _animationContext;
		private ViewContext _viewContext;
		/// <summary>
		/// Set by the constructor. Only CreateApplyOutOfMoves reads it.
		/// </summary>
		private IGameUIController _gameUIController;
		/// <summary>
		/// One generator shared by every system that takes randomness: generation, match combo,
		/// bonus activation, bonus moves, available-action search and shuffle. Draws from any of
		/// them move the sequence for all the others.
		/// </summary>
		private IRandomGenerator _random;

		/// <summary>
		/// Passed to the systems that create entities: field, entry-line fill, generation, match
		/// combo, combo swap activation and bonus moves.
		/// </summary>
		private IEntityFactory _entityFactory;

		/// <summary>
		/// Used by the fall, combo-destroy and change-position systems. CreateFallAnimation wraps
		/// it in a new FallAnimationStack on each call.
		/// </summary>
		private IGameplayAnimationFactory _animationFactory;

		/// <summary>
		/// Used only by CreateAnimationUpdate. It is kept apart from the tween and animation
		/// managers, which are resolved from the container when that method runs.
		/// </summary>
		private IAnimationTimeProvider _animationTimeProvider;

		#endregion // Fields

		/// <summary>
		/// Takes the dependencies that exist before a level is loaded. The dependency injection
		/// object goes to the base class, which serves all later Resolve calls, so the factory
		/// cannot resolve anything without it.
		/// </summary>
		public GameSystemFactory(
			[NotNull] IGameUIController gameUIController,
			[NotNull] IGameplayAnimationFactory animationFactory,
			[NotNull] IDependencyInjection dependencyInjection,
			[NotNull] IAnimationTimeProvider animationTimeProvider)
			:
			base(dependencyInjection)
		{
			// The base constructor receives dependencyInjection before these checks run. A null
			// argument therefore reaches the base first and is only rejected afterwards.
			if (gameUIController == null)
			{
				throw new System.ArgumentNullException(nameof(gameUIController));
			}

			if (animationFactory == null)
			{
				throw new System.ArgumentNullException(nameof(animationFactory));
			}

			if (dependencyInjection == null)
			{
				throw new System.ArgumentNullException(nameof(dependencyInjection));
			}

			if (animationTimeProvider == null)
			{
				throw new System.ArgumentNullException(nameof(animationTimeProvider));
			}

			// Only three dependencies are stored here. The contexts, random generator and entity
			// factory stay null until Setup is called.
			this._animationFactory     = animationFactory;
			this._animationTimeProvider = animationTimeProvider;

			this._gameUIController = gameUIController;
		}

		/// <summary>
		/// Завершить инициализацию.
		/// </summary>
		public void Setup(
			IEntityFactory entityFactory,
			GameContext gameContext,
			StateContext stateContext,
			InputContext inputContext,
			AnimationContext animationContext,
			ViewContext viewContext,
			IRandomGenerator random)
		{
			// All seven arguments are checked before any field is written. If one is null, the
			// exception is thrown and the fields keep their earlier values.
			if (entityFactory == null)
			{
				throw new System.ArgumentNullException(nameof(entityFactory));
			}

			if (gameContext == null)
			{
				throw new System.ArgumentNullException(nameof(gameContext));
			}

			if (stateContext == null)
			{
				throw new System.ArgumentNullException(nameof(stateContext));
			}

			if (inputContext == null)
			{
				throw new System.ArgumentNullException(nameof(inputContext));
			}

			if (animationContext == null)
			{
				throw new System.ArgumentNullException(nameof(animationContext));
			}

			if (viewContext == null)
			{
				throw new System.ArgumentNullException(nameof(viewContext));
			}

			if (random == null)
			{
				throw new System.ArgumentNullException(nameof(random));
			}

			// Assigning the fields must come before SetupComplete. Once setup is marked complete,
			// Create methods are allowed to read these fields.
			this._random = random;

			this._gameContext      = gameContext;
			this._stateContext     = stateContext;
			this._inputContext     = inputContext;
			this._animationContext = animationContext;
			this._viewContext      = viewContext;

			this._entityFactory = entityFactory;

			// Marks setup as complete in the base class. CheckIsSetupCompleted, which opens every
			// Create method, relies on this mark.
			this.SetupComplete(false);
		}

		/// <summary>
		/// Resolves the options controller each time it is read and takes its current options, so
		/// systems get the options as they are at the moment of creation. Only the accumulative
		/// bonus activation, coin counting and goals-completed coin systems use it.
		/// </summary>
		private IOptions _options => this.Resolve<IOptionsController>().options;

		#region IGameSystemFactory Members

		/// <summary>
		/// Unlike most methods here, the field system comes from the container. It then gets its
		/// entity factory, game context and level data through its own Setup call, so whatever the
		/// container returns is reconfigured with this level's data.
		/// </summary>
		public IFieldSystem CreateField(ILevelDataContainer levelDataContainer)
		{
			this.CheckIsSetupCompleted();

			// The system is resolved first and set up second. Returning it before its Setup call
			// would hand out a field system with no context or level data.
			var system = this.Resolve<IFieldSystem>();
			system.Setup(this._entityFactory, this._gameContext, levelDataContainer);
			return system;
		}

		public IFillEntryLinesSystem CreateFillEntryLines()
		{
			this.CheckIsSetupCompleted();

			return new FillEntryLinesSystem(this._entityFactory,
				this._gameContext);
		}

		/// <summary>
		/// checkMatch is passed through to GenerationSystem unchanged. Generation is one of the
		/// systems that draws from the shared random generator.
		/// </summary>
		public IGenerationSystem CreateGeneration(bool checkMatch)
		{
			this.CheckIsSetupCompleted();

			return new GenerationSystem(this._entityFactory,
				this._gameContext,
				this._stateContext,
				this._random,
				checkMatch);
		}

		public IDestroyGeneratedMatchedSystem CreateDestroyGeneratedMatched()
		{
			this.CheckIsSetupCompleted();

			return new DestroyGeneratedMatchedSystem(this._gameContext);
		}

		public IMatchedRemoveSystem CreateMatchedRemove()
		{
			this.CheckIsSetupCompleted();

			return new MatchedRemoveSystem(this._gameContext);
		}

		public IFieldGenerationFeature CreateFieldGenerationFeature()
		{
			this.CheckIsSetupCompleted();

			// Passes this factory, so the generation feature builds its subsystems through the
			// same configured factory and its contexts.
			return new FieldGenerationFeature(this, this._stateContext, this._gameContext);
		}

		/// <summary>
		/// The auxillary flag is passed to MatchByColorSystem unchanged, which lets two differently
		/// flagged match systems share the game context.
		/// </summary>
		public IMatchByColorSystem CreateMatchByColor(bool auxillary)
		{
			this.CheckIsSetupCompleted();

			return new MatchByColorSystem(this._gameContext, auxillary);
		}

		public IHitMatchedSystem CreateHitMatched()
		{
			this.CheckIsSetupCompleted();

			return new HitMatchedSystem(this._gameContext);
		}

		public IHitMatchAdjacentSystem CreateHitMatchAdjacent()
		{
			this.CheckIsSetupCompleted();

			return new HitMatchAdjacentSystem(this._gameContext);
		}

		public IComboHitSystem CreateComboHit()
		{
			this.CheckIsSetupCompleted();

			return new ComboHitSystem(this._gameContext, this._stateContext);
		}

		public ITopDownHitSystem CreateTopDownHit()
		{
			this.CheckIsSetupCompleted();

			return new TopDownHitSystem(this._gameContext);
		}

		public IHitSystem CreateHit()
		{
			this.CheckIsSetupCompleted();

			return new HitSystem(this._gameContext, this._stateContext);
		}

		public IHitFeature CreateHitFeature()
		{
			this.CheckIsSetupCompleted();

			// HitFeature gets only the factory. Any context it needs reaches it through the
			// systems it creates here.
			return new HitFeature(this);
		}

		public ILineComboActivationSystem CreateLineComboActivation()
		{
			this.CheckIsSetupCompleted();

			return new LineComboActivationSystem(this._gameContext, this._stateContext);
		}

		public IMatchComboFeature CreateMatchComboFeature()
		{
			this.CheckIsSetupCompleted();

			return new MatchComboFeature(this);
		}

		public IMatchComboSystem CreateMatchCombo()
		{
			this.CheckIsSetupCompleted();

			return new MatchComboSystem(this._entityFactory, this._gameContext, this._random);
		}

		public ISwapMarkerRemoveSystem CreateSwapMarkerRemove()
		{
			this.CheckIsSetupCompleted();

			return new SwapMarkerRemoveSystem(this._gameContext);
		}

		public IHitMatchedGridLockSystem CreateHitMatchedGridLock()
		{
			this.CheckIsSetupCompleted();

			return new HitMatchedGridLockSystem(this._gameContext);
		}

		public IEntityCleanupSystem CreateEntityCleanup()
		{
			this.CheckIsSetupCompleted();

			return new GameEntityCleanupSystem(this._gameContext);
		}

		public IFeatureLockSystem CreateFeatureLock()
		{
			this.CheckIsSetupCompleted();

			// Passes the factory resolved from the container rather than this instance, so the
			// lock system uses whatever IGameSystemFactory the container is registered to return.
			return new FeatureLockSystem(this.Resolve<IGameSystemFactory>(),
				this._gameContext,
				this._stateContext,
				this._viewContext);
		}

		/// <summary>
		/// Builds a lock subsystem over any entity type. It takes a context, a matcher and a
		/// component index from the caller, with none of the factory's stored contexts.
		/// </summary>
		public IFeatureLockSubSystem<TTargetEntity> CreateLockByComponent<TTargetEntity>(
			Entitas.IContext<TTargetEntity> context, Entitas.IMatcher<TTargetEntity> matcher, int componentIndex)
			where TTargetEntity : class, Entitas.IEntity
		{
			this.CheckIsSetupCompleted();

			return new FeatureLockSubSystem<TTargetEntity>(context, matcher, componentIndex);
		}

		/// <summary>
		/// Like the component lock, but it also gets the stored animation context and an
		/// AnimationId. The entity type must implement IIdEntity rather than plain IEntity.
		/// </summary>
		public IFeatureLockSubSystem<TEntity> CreateLockByAnimation<TEntity>(Entitas.IContext<TEntity> context,
			AnimationId animationId,
			int componentIndex)
			where TEntity : class, IIdEntity
		{
			this.CheckIsSetupCompleted();

			return new FeatureLockByAnimationSubSystem<TEntity>(this._animationContext, context, animationId,
				componentIndex);
		}

		/// <summary>
		/// Takes two entity types. The lock group holds the locking entities, while the context,
		/// matcher and component index describe the locked ones in another context.
		/// </summary>
		public IFeatureLockSubSystem<TLockEntity> CreateIndirectLockSubSystem<TLockingEntity, TLockEntity>(
			Entitas.IGroup<TLockingEntity> lockGroup, Entitas.IContext<TLockEntity> context,
			Entitas.IMatcher<TLockEntity> matcher,
			int componentIndex)
			where TLockingEntity : class, Entitas.IEntity
			where TLockEntity : class, Entitas.IEntity
		{
			this.CheckIsSetupCompleted();

			return new FeatureLockIndirectSubSystem<TLockingEntity, TLockEntity>(lockGroup, context, matcher,
				componentIndex);
		}

		/// <summary>
		/// Reads four of the five contexts. The input context is the one left out.
		/// </summary>
		public IAnimationLockSystem CreateAnimationLock()
		{
			this.CheckIsSetupCompleted();

			return new AnimationLockSystem(this._animationContext, this._gameContext, this._stateContext,
				this._viewContext);
		}

		public IBonusActivationLockSystem CreateBonusActivationLock()
		{
			this.CheckIsSetupCompleted();

			return new BonusActivationLockSystem(this._gameContext, this._stateContext, this._animationContext);
		}

		public ISwapFeature CreateSwapFeature()
		{
			this.CheckIsSetupCompleted();

			return new SwapFeature(this);
		}

		public IDemandMatchAfterSwapSystem CreateDemandMatchAfterSwap()
		{
			this.CheckIsSetupCompleted();

			return new DemandMatchAfterSwapSystem(this._gameContext);
		}

		public ISwapInputVerifySystem CreateSwapInputVerify()
		{
			this.CheckIsSetupCompleted();

			// Resolves the gameplay history controller when called. Booster validation and
			// leave-out-of-moves do the same, so all three get the controller the container
			// returns at creation time.
			return new SwapInputVerifySystem(this.Resolve<IGameplayHistoryController>(), this._inputContext,
				this._gameContext, this._stateContext);
		}

		public ISwapSystem CreateSwap()
		{
			this.CheckIsSetupCompleted();

			return new SwapSystem(this._gameContext);
		}

		public ISwapVerifySystem CreateSwapVerifySystem()
		{
			this.CheckIsSetupCompleted();

			return new SwapVerifySystem(this._gameContext, this._stateContext);
		}

		public IComboSwapActivateSystem CreateComboSwapActivate()
		{
			this.CheckIsSetupCompleted();

			return new ComboSwapActivateSystem(this._entityFactory, this._gameContext);
		}

		public IRadialHitSystem CreateRadialHit()
		{
			this.CheckIsSetupCompleted();

			return new RadialHitSystem(this._stateContext, this._gameContext);
		}

		public IRadialExplosionComboActivateSystem CreateRadialExplosion()
		{
			this.CheckIsSetupCompleted();

			return new RadialExplosionSystem(this._gameContext, this._stateContext);
		}

		public IExplosiveActivationSystem CreateExplosiveActivation()
		{
			this.CheckIsSetupCompleted();

			return new ExplosiveActivationSystem(this._gameContext, this._stateContext);
		}

		public IColorExplosionActivationSystem CreateColorExplosionActivation()
		{
			this.CheckIsSetupCompleted();

			return new ColorExplosionActivationSystem(this._gameContext, this._stateContext);
		}

		public IRemoveElementWithViewSystem CreateRemoveElementWithView()
		{
			this.CheckIsSetupCompleted();

			return new RemoveElementWithViewSystem(this._gameContext, this._viewContext);
		}

		public IRemoveViewLockSystem CreateRemoveViewLock()
		{
			this.CheckIsSetupCompleted();

			return new RemoveViewLockSystem(this._gameContext, this._viewContext);
		}

		public IEntryFallSystem CreateEntryFall()
		{
			this.CheckIsSetupCompleted();

			return new EntryFallSystem(this._gameContext);
		}

		public IFallSystem CreateFall()
		{
			this.CheckIsSetupCompleted();

			return new FallSystem(this._gameContext);
		}

		public ITurnCounterSystem CreateTurnCounter()
		{
			this.CheckIsSetupCompleted();

			return new TurnCounterSystem(this._gameContext);
		}

		public IFallAnimationSystem CreateFallAnimation()
		{
			this.CheckIsSetupCompleted();

			// A new FallAnimationStack is built for each call, so two fall animation systems never
			// share a stack.
			return new FallAnimationSystem(new FallAnimationStack(this._animationFactory), this._gameContext,
				this._viewContext);
		}

		public IComboDestroyAnimationSystem CreateComboDestroyAnimation()
		{
			this.CheckIsSetupCompleted();

			return new ComboDestroyAnimationSystem(this._animationFactory, this._gameContext, this._stateContext,
				this._animationContext, this._viewContext);
		}

		/// <summary>
		/// fieldView is checked before the setup check. A null view throws ArgumentNullException
		/// even when setup is not complete.
		/// </summary>
		public ISelectionViewSystem CreateSelectionView(IFieldView fieldView)
		{
			if (fieldView == null)
			{
				throw new System.ArgumentNullException(nameof(fieldView));
			}

			this.CheckIsSetupCompleted();

			// Passes both the field view and its selectionView property, which is read once here.
			return new SelectionViewSystem(this._gameContext, fieldView, fieldView.selectionView);
		}

		public IRenderPositionLockSystem CreateRenderPositionLock()
		{
			this.CheckIsSetupCompleted();

			return new RenderPositionLockSystem(this._gameContext);
		}

		public IAnimationUpdateSystem CreateAnimationUpdate()
		{
			this.CheckIsSetupCompleted();
			// Resolves both the tween manager and the gameplay animation manager when called. It
			// uses none of the contexts, yet still requires Setup to have run.
			return new AnimationUpdateSystem(this.Resolve<ITweenManager>(), this.Resolve<IGameplayAnimationManager>(),
				_animationTimeProvider);
		}

		public IFieldIdleSystem CreateFieldIdle()
		{
			this.CheckIsSetupCompleted();

			return new FieldIdleSystem(this._gameContext, this._stateContext);
		}

		public IGoalHandlerSystem CreateGoalHandler()
		{
			this.CheckIsSetupCompleted();

			return new GoalHandlerSystem(this._gameContext, this._stateContext);
		}

		public IOutOfMovesSystem CreateOutOfMoves()
		{
			this.CheckIsSetupCompleted();

			return new OutOfMovesSystem(this._gameContext, this._stateContext);
		}

		public INotifyOutOfMovesSystem CreateNotifyOutOfMoves()
		{
			this.CheckIsSetupCompleted();

			return new NotifyOutOfMovesSystem(this._gameContext, this._stateContext);
		}

		public INotifyGoalsCompletedSystem CreateNotifyGoalsCompleted()
		{
			this.CheckIsSetupCompleted();

			return new NotifyGoalsCompletedSystem(this._gameContext, this._stateContext);
		}

		public IBonusActivationSystem CreateBonusActivation()
		{
			this.CheckIsSetupCompleted();

			// Draws from the shared random generator, the same one used by field generation and
			// shuffle.
			return new BonusActivationSystem(this._gameContext, this._stateContext, this._random);
		}

		public IBonusMovesActivationSystem CreateBonusMovesActivation()
		{
			this.CheckIsSetupCompleted();

			return new BonusMovesActivationSystem(this._gameContext, this._stateContext);
		}

		public IFinishGameSystem CreateFinishGame(IGameplayFinisher finisher)
		{
			if (finisher == null)
			{
				throw new System.ArgumentNullException(nameof(finisher));
			}

			this.CheckIsSetupCompleted();

			// The finisher is checked for null before the setup check, the same order as the
			// booster methods below.
			return new FinishGameSystem(this._gameContext, this._stateContext, this._viewContext, finisher);
		}

		/// <summary>
		/// This method and the next two check applyBooster for null first. The booster validation
		/// method further down has no such check and passes its argument as it is.
		/// </summary>
		public ICancelBoosterApplySystem CreateCancelBoosterApply(IApplyBooster applyBooster)
		{
			if (applyBooster == null)
			{
				throw new System.ArgumentNullException(nameof(applyBooster));
			}

			this.CheckIsSetupCompleted();

			return new CancelBoosterApplySystem(applyBooster, this._inputContext, this._stateContext);
		}

		public ICancelBoosterByStateSystem CreateCancelBoosterByState(IApplyBooster applyBooster)
		{
			if (applyBooster == null)
			{
				throw new System.ArgumentNullException(nameof(applyBooster));
			}

			this.CheckIsSetupCompleted();

			return new CancelBoosterByStateSystem(applyBooster, this._stateContext);
		}

		public ISpendBoosterApplySystem CreateSpendBoosterApply(IApplyBooster applyBooster)
		{
			if (applyBooster == null)
			{
				throw new System.ArgumentNullException(nameof(applyBooster));
			}

			this.CheckIsSetupCompleted();

			return new SpendBoosterApplySystem(applyBooster, this._gameContext, this._stateContext);
		}

		public IBonusMoveSpendSystem CreateBonusMoveSpend()
		{
			this.CheckIsSetupCompleted();

			return new BonusMoveSpendSystem(this._gameContext, this._stateContext);
		}

		public IApplyBonusMovesSystem CreateApplyBonusMoves()
		{
			this.CheckIsSetupCompleted();

			return new ApplyBonusMovesSystem(this._entityFactory, this._random, this._gameContext);
		}

		public IApplyBoosterHammerSystem CreateApplyBoosterHammer()
		{
			this.CheckIsSetupCompleted();

			return new ApplyBoosterHammerSystem(this._gameContext);
		}

		public IAccumulativeBonusAccumulateSystem CreateAccumulativeBonusAccumulateSystem(IAccumulativeBonus accumulativeBonus)
		{
			this.CheckIsSetupCompleted();

			return new AccumulativeBonusAccumulateSystem(accumulativeBonus, this._gameContext,
				this._stateContext);
		}

		public IAccumulativeBonusActivateSystem CreateAccumulativeBonusActivateSystem(IAccumulativeBonus accumulativeBonus)
		{
			this.CheckIsSetupCompleted();

			// The options are resolved here through the _options property, at creation time.
			return new AccumulativeBonusActivateSystem(this._options, accumulativeBonus, this._gameContext,
				this._stateContext);
		}
		
		/// <summary>
		/// Returns the plain Entitas.ISystem interface rather than a dedicated one, so callers can
		/// only use it as an Entitas system.
		/// </summary>
		public Entitas.ISystem CreateApplyBoosterLock()
		{
			this.CheckIsSetupCompleted();

			return new ApplyBoosterLockSystem(this._animationContext, this._gameContext);
		}

		public IBoosterValidationSystem CreateBoosterValidation(IApplyBooster applyBooster)
		{
			this.CheckIsSetupCompleted();

			return new BoosterValidationSystem(this.Resolve<IGameplayHistoryController>(), this._inputContext,
				this._stateContext, this._gameContext, applyBooster);
		}

		public IDestroyCollectedSystem CreateCollectDestroy()
		{
			this.CheckIsSetupCompleted();

			return new DestroyCollectedSystem(this._gameContext);
		}

		public ICoinCountingSystem CreateCoinCounting()
		{
			this.CheckIsSetupCompleted();

			return new CoinCountingSystem(this._options, this._stateContext, this._gameContext);
		}

		public IGoalsCompletedAddCoinsSystem CreateGoalsCompletedAddCoins(IGameParams gameParams)
		{
			this.CheckIsSetupCompleted();

			return new GoalsCompletedAddCoinsSystem(gameParams, this._options, this._stateContext);
		}

		public IHitSubstrateSystem CreateHitSubstrate()
		{
			this.CheckIsSetupCompleted();

			return new HitSubstrateSystem(this._gameContext);
		}

		public ICollectStatuetteSystem CreateCollectStatuette()
		{
			this.CheckIsSetupCompleted();

			return new CollectStatuetteSystem(this._gameContext);
		}

		public ICollectReachedBottomSystem CreateCollectReachedBottom()
		{
			this.CheckIsSetupCompleted();

			return new CollectReachedBottomSystem(this._gameContext);
		}

		public ISwapAnimationLockSystem CreateSwapAnimationLock()
		{
			this.CheckIsSetupCompleted();

			// The animation id is fixed to SwapElements here rather than supplied by the caller.
			return new SwapAnimationLockSystem(this._gameContext, this._animationContext,
				AnimationId.SwapElements);
		}

		public IActivationLockSystem CreateActivationLock()
		{
			this.CheckIsSetupCompleted();

			return new ActivationLockSystem(this._gameContext);
		}

		public IRenderPositionSystem CreateRenderPosition()
		{
			this.CheckIsSetupCompleted();

			return new RenderPositionSystem(this._gameContext, this._viewContext);
		}
		public IRenderViewPositionSystem CreateRenderViewPosition()
		{
			this.CheckIsSetupCompleted();

			return new RenderViewPositionSystem(this._viewContext);
		}

		public ISelectTargetLockSystem CreateSelectTargetLock()
		{
			this.CheckIsSetupCompleted();

			return new SelectTargetLockSystem(this._stateContext, this._gameContext);
		}

		public IApplyOutOfMovesSystem CreateApplyOutOfMoves()
		{
			this.CheckIsSetupCompleted();

			// Combines the UI controller stored by the constructor with the common task factory
			// and error handler resolved from the container, plus three contexts.
			return new ApplyOutOfMovesSystem(this._gameUIController, this.Resolve<ICommonTaskFactory>(),
				this._stateContext, this._gameContext, this._viewContext, this.Resolve<IErrorHandler>());
		}

		public ILeaveOutOfMovesStateSystem CreateLeaveOutOfMovesState()
		{
			this.CheckIsSetupCompleted();

			return new LeaveOutOfMovesStateSystem(this.Resolve<IGameplayHistoryController>(), this._stateContext,
				this._gameContext);
		}
		
		public IReady2LeaveOutOfMovesStateSystem CreateReady2LeaveOutOfMovesState()
		{
			this.CheckIsSetupCompleted();

			return new Ready2LeaveOutOfMovesStateSystem(this._stateContext);
		}

		public IFollowerPositionUpdateSystem CreateFollowerPositionUpdate()
		{
			this.CheckIsSetupCompleted();

			return new FollowerPositionUpdateSystem(this._gameContext);
		}

		public IFollowerViewAttachSystem CreateFollowerViewAttach()
		{
			this.CheckIsSetupCompleted();

			// Resolves the object manager when called.
			return new FollowerViewAttachSystem(this.Resolve<IObjectManager>(), this._gameContext, this._viewContext);
		}

		public IFollowerAttachSystem CreateFollowerAttach()
		{
			this.CheckIsSetupCompleted();

			return new FollowerAttachSystem(this._gameContext);
		}

		public IConveyorStartSystem CreateConveyorStart()
		{
			this.CheckIsSetupCompleted();
			return new ConveyorStartSystem(this._gameContext, this._stateContext);
		}

		public IConveyorStartVerifySystem CreateConveyorStartVerify()
		{
			this.CheckIsSetupCompleted();
			return new ConveyorStartVerifySystem(this._stateContext, this._gameContext);
		}

		public IStopConveyorSystem CreateConveyorStop()
		{
			this.CheckIsSetupCompleted();
			return new StopConveyorSystem(this._stateContext);
		}

		public IConveyorMoveSystem CreateConveyorMove()
		{
			this.CheckIsSetupCompleted();

			return new ConveyorMoveSystem(this._stateContext, this._gameContext);
		}

		public IChangePositionSystem CreateChangePosition(IFieldView fieldView)
		{
			this.CheckIsSetupCompleted();

			// Unlike CreateSelectionView, this method does not null-check fieldView before passing
			// it on.
			return new ChangePositionSystem(this._animationFactory, fieldView, this._gameContext, this._animationContext,
				this._viewContext);
		}

		public IFindAvailablePlayerActionsIntentSystem CreateFindAvailablePlayerActionsIntent()
		{
			this.CheckIsSetupCompleted();

			return new FindAvailablePlayerActionsIntentSystem(this._gameContext, this._stateContext);
		}

		public IFindAvailablePlayerActionsFeature CreateFindAvailablePlayerActionsFeature()
		{
			this.CheckIsSetupCompleted();

			// Gets this factory plus the random generator and the input, game and state contexts,
			// so the feature can both create subsystems and use these contexts itself.
			return new FindAvailablePlayerActionsFeature(this, this._random, this._inputContext, this._gameContext,
				this._stateContext);
		}

		public IShuffleSystem CreateShuffle()
		{
			this.CheckIsSetupCompleted();

			// Shuffle draws from the shared random generator, so its result depends on how many
			// values other systems drew before it.
			return new ShuffleSystem(this._gameContext, this._random);
		}

		public IShuffleMatchDemandSystem CreateShuffleMatchDemand()
		{
			this.CheckIsSetupCompleted();

			return new ShuffleMatchDemandSystem(this._stateContext, this._gameContext);
		}

		public IShuffleFeature CreateShuffleFeature()
		{
			this.CheckIsSetupCompleted();

			return new ShuffleFeature(this, this._stateContext, this._gameContext);
		}

		public IPotentialSwapSystem CreatePotentialSwap()
		{
			this.CheckIsSetupCompleted();

			return new PotentialSwapSystem(this._gameContext, this._stateContext);
		}

		public ISwapInputClearSystem CreateSwapInputClear()
		{
			this.CheckIsSetupCompleted();

			return new SwapInputClearSystem(this._inputContext);
		}

		public ICasketHealthLossHandleSystem CreateCasketHealthLossHandle()
		{
			this.CheckIsSetupCompleted();

			return new CasketHealthLossHandleSystem(this._gameContext);
		}

		public IHealthLossHandleSystem CreateHealthLossHandle()
		{
			this.CheckIsSetupCompleted();

			return new HealthLossHandleSystem(this._gameContext);
		}

		public IResetByMoveSelectionSystem CreateResetByMove()
		{
			this.CheckIsSetupCompleted();

			return new ResetByMoveSelectionSystem(this._gameContext, this._stateContext);
		}

		public ISuperComboApplySystem CreateSuperComboApply()
		{
			this.CheckIsSetupCompleted();

			return new SuperComboApplySystem(this._gameContext, this._stateContext);
		}

		public IExplodeSystem CreateExplode()
		{
			this.CheckIsSetupCompleted();

			return new ExplodeSystem(this._stateContext, this._gameContext);
		}

		public ISuperComboSetupLightningSystem CreateSuperComboSetupLightning()
		{
			this.CheckIsSetupCompleted();

			return new SuperComboSetupLightningSystem(this._gameContext);
		}

		public ISuperComboActivateSystem CreateSuperComboActivate()
		{
			this.CheckIsSetupCompleted();

			return new SuperComboActivateSystem(this._gameContext);
		}

		public ISwapNotifySystem CreateSwapNotify(Trigger swapTrigger)
		{
			this.CheckIsSetupCompleted();

			// The Trigger is passed to the system unchanged. Field idle notify below follows the
			// same pattern.
			return new SwapNotifySystem(this._gameContext, swapTrigger);
		}

		public IFieldIdleNotifySystem CreateFieldIdleNotify(Trigger fieldIdleTrigger)
		{
			this.CheckIsSetupCompleted();

			return new FieldIdleNotifySystem(this._gameContext, fieldIdleTrigger);
		}
		
		public IGoalElementMarkSystem CreateGoalElementMarkSystem(IModelList<IGoal> goals)
		{
			this.CheckIsSetupCompleted();
			
			// The goals list is passed to the system without a null check.
			return new GoalElementMarkSystem(goals, this._gameContext);
		}

		#endregion

		#region FactoryByDependencyInjection

		/// <summary>
		/// Clears every reference the factory holds. Both those set by the constructor and those
		/// set by Setup are released, so the contexts and services are no longer kept alive through
		/// this factory.
		/// </summary>
		protected override void DoManagedDispose()
		{
			// The fields are only cleared, not disposed; the factory does not own these objects'
			// lifetimes.
			this._random    = null;
			this._gameContext      = null;
			this._stateContext     = null;
			this._inputContext     = null;
			this._viewContext      = null;
			this._animationContext = null;

			this._entityFactory    = null;
			this._animationFactory = null;
			this._animationTimeProvider = null;

			this._gameUIController = null;
		}

		#endregion // FactoryByDependencyInjection
	}
}
