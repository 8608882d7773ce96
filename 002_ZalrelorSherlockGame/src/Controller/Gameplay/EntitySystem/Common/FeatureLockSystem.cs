/*
 * Builds and owns the lock sub-systems that block direct interaction with the field while
 * animations, tutorial locks, windows and similar states are active. The constructor declares each
 * lock through helper methods. Each helper asks the game system factory for a sub-system over a
 * game, view or state group and appends it to one shared list. Initialize and TearDown then
 * forward to that list in creation order. AnyOf links sub-systems so each one knows its
 * alternatives, and the integer given with every lock is passed to the factory as the component
 * index.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
	/// <summary>
	/// Блокировка непосредственного взаимодействия с полем на время выполнения анимаций.
	/// </summary>
	public class FeatureLockSystem : IFeatureLockSystem
	{
		private GameContext _gameContext;
		private ViewContext _viewContext;
		private StateContext _stateContext;

		private IGameSystemFactory _gameSystemFactory;

        /// <summary>
        /// Holds every sub-system the helpers create, in creation order; Initialize and TearDown
        /// walk it front to back.
        /// </summary>
        private List<IFeatureLockSubSystem> _lockSubSystems;

		public FeatureLockSystem(
			[NotNull] IGameSystemFactory gameSystemFactory,
			[NotNull] GameContext gameContext,
			[NotNull] StateContext stateContext,
			[NotNull] ViewContext viewContext)
		{
			this._gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
			this._viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
			this._gameSystemFactory = gameSystemFactory ?? throw new ArgumentNullException(nameof(gameSystemFactory));

			this._stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));

			// The list and the context and factory fields must be set before CreateSubSystems,
			// because its helpers read them and append to the list.
			this._lockSubSystems = new List<IFeatureLockSubSystem>();
            this.CreateSubSystems();
		}

		private void CreateSubSystems()
		{
			// State based
			LockBy(StateMatcher
				.AllOf(StateMatcher.PassiveBoostersGameStateIntent)
				.AnyOf(StateMatcher.LevelGoalsWindowOpened, StateMatcher.AnimationLocked,
					StateMatcher.TutorialLock, StateMatcher.WaitShowFieldLock), 60);

			LockBy(StateMatcher.AllOf(StateMatcher.PlayingGameStateIntent)
				.AnyOf(StateMatcher.LevelGoalsWindowOpened, StateMatcher.AnimationLocked,
					StateMatcher.TutorialLock, StateMatcher.WaitShowFieldLock), 62);

			// These locks are keyed by animation id and work on the state context.
			LockByAnimation(AnimationId.CasketCrystalReplace, 14);
			LockByAnimation(AnimationId.HintDelay, 69);


			// Обучение
			AnyOf(LockBy(StateMatcher.TutorialLock, 37),
				LockByAnimation(AnimationId.WaitForGoalsWindowReady, 37));

			LockBy(GameMatcher.AnyOf(GameMatcher.AnimationLocked), 119);

			LockBy(GameMatcher.AllOf(GameMatcher.MatchDemand, GameMatcher.AnimationLocked), 86);

			// Creates two indirect locks on entities matching Field. One is driven by game
			// entities with combo activation or a fall lock, the other by the IFieldFallLock
			// matcher over the state context. AnyOf then joins the pair.
			AnyOf(
				CreateIndirectLockSubSystem(
					GameMatcher.AnyOf(GameMatcher.ComboActivate, GameMatcher.FieldFallLock),
					GameMatcher.Field, 58),
				
				CreateIndirectLockSubSystem(
					InterfaceMatcher.AnyImplOf<IFieldFallLock>(_stateContext),
					GameMatcher.Field, 58)
			);

			LockBy(GameMatcher.AnyOf(GameMatcher.AnimationLocked, GameMatcher.FallAnimation), 56);

			LockBy(GameMatcher.AnyOf(GameMatcher.ComboActivationAffected), 113);

			// The three matchers are merged with GameMatcher.AnyOf, so an entity with any one of
			// them is locked.
			LockByAnyOf(36, GameMatcher.DestroyAnimationLock, GameMatcher.DestroyAnimationLocked, GameMatcher.AnimationLocked);

			// These are the same animation-id locks, but they run against the game context.
			GameLockByAnimation(AnimationId.BonusMoveSpendDelay, 10);
			GameLockByAnimation(AnimationId.BonusMoveActivation, 8);

			LockBy(ViewMatcher.AnyOf(ViewMatcher.ComboElementCollectAnimationLock, ViewMatcher.AnimationLocked), 13);
		}

        public void Initialize()
        {
            // Sub-systems are initialized in the order CreateSubSystems created them.
            var subSystems = this._lockSubSystems;
            var count = subSystems.Count;
            for (var i = 0; i < count; i++)
				subSystems[i].Initialize();
        }

        public void TearDown()
        {
            var subSystems = this._lockSubSystems;
            var count = subSystems.Count;
            for (var i = 0; i < count; i++)
                subSystems[i].TearDown();
        }

		/// <summary>
		/// Gives every sub-system an array of all the others. For A, B and C, A gets [B, C], B gets
		/// [A, C] and C gets [A, B]. The pooled buffer is cleared for each entry and copied with
		/// ToArray, so no array shares storage with it, and the buffer is returned at the end.
		/// </summary>
		private void AnyOf<TEntity>([NotNull][ItemNotNull] params IFeatureLockSubSystem<TEntity>[] subSystems)
			where TEntity : class, IEntity
		{
			var count = subSystems.Length;

			var buffer = BufferUtils<IFeatureLockSubSystem<TEntity>>.Get();

			for (var i = 0; i < count; i++)
			{
				var subSystem = subSystems[i];

				buffer.Clear();

				for (var j = 0; j < i; j++)
					buffer.Add(subSystems[j]);
				for (var j = i + 1; j < count; j++)
					buffer.Add(subSystems[j]);

				subSystem.SetAnyOfSubSystems(buffer.ToArray());
			}

			BufferUtils<IFeatureLockSubSystem<TEntity>>.Clear(buffer);
		}

		/// <summary>
		/// Takes its group, target context and matcher from the caller. Like every factory helper
		/// here, it registers the result in _lockSubSystems so that Initialize and TearDown reach
		/// it.
		/// </summary>
		private IFeatureLockSubSystem<TLockEntity> CreateIndirectLockSubSystem<TLockingEntity, TLockEntity>(
			[NotNull] IGroup<TLockingEntity> lockGroup,
			[NotNull] IContext<TLockEntity> context,
			[NotNull] IMatcher<TLockEntity> matcher,
			int componentIndex)
			where TLockingEntity : class, IEntity
			where TLockEntity : class, IEntity
		{
			var lockSubSystem = _gameSystemFactory.CreateIndirectLockSubSystem(lockGroup, context,
				matcher, componentIndex);

			this._lockSubSystems.Add(lockSubSystem);

			return lockSubSystem;
		}

		/// <summary>
		/// Works like the general form, with the target context fixed to the state context.
		/// </summary>
		private IFeatureLockSubSystem<StateEntity> CreateIndirectLockSubSystem<TLockByEntity>(
			[NotNull] IGroup<TLockByEntity> lockGroup,
			[NotNull] IMatcher<StateEntity> lockingMatcher,
			int componentIndex)
			where TLockByEntity : class, IEntity
		{
			var lockSubSystem = _gameSystemFactory.CreateIndirectLockSubSystem(lockGroup, this._stateContext,
				lockingMatcher, componentIndex);

			this._lockSubSystems.Add(lockSubSystem);

			return lockSubSystem;
		}

		/// <summary>
		/// The driving group is built from lockMatcher in the game context, and the target entities
		/// are in the game context as well.
		/// </summary>
		private IFeatureLockSubSystem<GameEntity> CreateIndirectLockSubSystem(
			[NotNull] IMatcher<GameEntity> lockMatcher,
			[NotNull] IMatcher<GameEntity> lockingMatcher, int componentIndex)
		{
			var lockSubSystem = _gameSystemFactory.CreateIndirectLockSubSystem(
				this._gameContext.GetGroup(lockMatcher), this._gameContext, lockingMatcher, componentIndex);

			this._lockSubSystems.Add(lockSubSystem);

			return lockSubSystem;
		}

		/// <summary>
		/// The driving group comes from the state context, while the locked entities are in the
		/// game context.
		/// </summary>
		private IFeatureLockSubSystem<GameEntity> CreateIndirectLockSubSystem(
			[NotNull] IMatcher<StateEntity> lockMatcher,
			[NotNull]IMatcher<GameEntity> lockingMatcher, int componentIndex)
		{
			var lockSubSystem = _gameSystemFactory.CreateIndirectLockSubSystem(
				this._stateContext.GetGroup(lockMatcher), this._gameContext, lockingMatcher, componentIndex);

			this._lockSubSystems.Add(lockSubSystem);

			return lockSubSystem;
		}

		private IFeatureLockSubSystem<TEntity> CreateLockByAnimationId<TEntity>(IContext<TEntity> context,
			Func<AnimationEntity, IComponent, int[]> getLockingIds,
			AnimationId animationId, int componentIndex)
			where TEntity : class, IIdEntity
		{
            // Registers the animation lock in the shared list, as the component-based helpers do.
            var lockSubSystem = _gameSystemFactory.CreateLockByAnimation(context, animationId, componentIndex);
            this._lockSubSystems.Add(lockSubSystem);

            return lockSubSystem;
		}

		/// <summary>
		/// Блокировка по ID анимации.
		/// </summary>
		private IFeatureLockSubSystem<StateEntity> LockByAnimation(AnimationId animationId, int componentIndex) =>
			 this.CreateLockByAnimationId<StateEntity>(this._stateContext,
			(e, c) =>
			{
				// Returns the state entity ids from the entity's own animation component. If that
				// is absent, it uses the component argument when that is an AnimationComponent,
				// and otherwise returns null.
				if (e.hasAnimation) return e.animation.stateEntityIds;
				if (c is AnimationComponent animationComponent) return animationComponent.stateEntityIds;

				return null;
			}, animationId, componentIndex);

		/// <summary>
		/// Блокировка по ID анимации.
		/// </summary>
		private IFeatureLockSubSystem<GameEntity> GameLockByAnimation(AnimationId animationId, int componentIndex) =>
			 this.CreateLockByAnimationId<GameEntity>(this._gameContext,
			(e, c) =>
			{
				// Uses the same lookup as the state version, but reads the game entity ids.
				if (e.hasAnimation) return e.animation.gameEntityIds;
				if (c is AnimationComponent animationComponent) return animationComponent.gameEntityIds;

				return null;
			}, animationId, componentIndex);

		/// <summary>
		/// Блокировка по ID анимации.
		/// </summary>
		private IFeatureLockSubSystem<ViewEntity> ViewLockByAnimation(AnimationId animationId, int componentIndex) =>
			this.CreateLockByAnimationId<ViewEntity>(this._viewContext,
			(e, c) =>
			{
				// Uses the same lookup again, this time reading the view entity ids.
				if (e.hasAnimation) return e.animation.viewEntityIds;
				if (c is AnimationComponent animationComponent) return animationComponent.viewEntityIds;

				return null;
			}, animationId, componentIndex);

		private IFeatureLockSubSystem<GameEntity> LockByAnyOf(int componentIndex, params IMatcher<GameEntity>[] matchers)
		{
			// Merges the given matchers with AnyOf, so an entity matching any one of them is
			// locked.
			return this.CreateLockByComponent(this._gameContext, GameMatcher.AnyOf(matchers),
				componentIndex);
		}


		private IFeatureLockSubSystem<ViewEntity> LockByAnyOf(int componentIndex, params IMatcher<ViewEntity>[] matchers)
		{
			return this.CreateLockByComponent(this._viewContext, ViewMatcher.AnyOf(matchers),
				componentIndex);
		}

		private IFeatureLockSubSystem<StateEntity> LockByAnyOf(int componentIndex, params IMatcher<StateEntity>[] matchers)
		{
			return this.CreateLockByComponent(this._stateContext, StateMatcher.AnyOf(matchers),
				componentIndex);
		}

		private IFeatureLockSubSystem<GameEntity> LockBy([NotNull] IMatcher<GameEntity> matcher,
			int componentIndex)
		{
			// Each LockBy overload picks the game, view or state context from the matcher's entity
			// type.
			return this.CreateLockByComponent(this._gameContext, matcher, componentIndex);
		}

		private IFeatureLockSubSystem<ViewEntity> LockBy([NotNull] IMatcher<ViewEntity> matcher,
			int componentIndex)
		{
			return this.CreateLockByComponent(this._viewContext, matcher, componentIndex);
		}

		private IFeatureLockSubSystem<StateEntity> LockBy([NotNull] IMatcher<StateEntity> matcher,
			int componentIndex)
		{
			return this.CreateLockByComponent(this._stateContext, matcher, componentIndex);
		}

		private IFeatureLockSubSystem<TEntity> CreateLockByComponent<TEntity>(IContext<TEntity> context, IMatcher<TEntity> matcher, int componentIndex)
			where TEntity : class, IEntity
		{
			// Every component-based lock is created and registered here.
			var lockSubSystem = _gameSystemFactory.CreateLockByComponent<TEntity>(context, matcher, componentIndex);
			this._lockSubSystems.Add(lockSubSystem);

			return lockSubSystem;
		}
	}
}
