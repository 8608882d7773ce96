/*
 * Runs a shuffle when one is requested and not yet processed. The base cycle runs the chain of
 * systems added below, with a continuation condition, a limit of 10 cycles, and a failure handler
 * that ends the game as failed. The request is marked processed after that single run. In Cleanup,
 * once no element is animation-locked, the shuffle state entity is destroyed and match demand is
 * switched off on every swappable element.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle {
	public class ShuffleFeature : MultiCycleFeature, IShuffleFeature {
		private const int CYCLE_LIMIT = 10;

		private StateContext _stateContext;
		private Entitas.IGroup<GameEntity> _matched;
		private Entitas.IGroup<GameEntity> _locks;
		private Entitas.IGroup<GameEntity> _shuffled;
		private List<GameEntity> _entitiesBuffer; // Буфер только для накладных работ

		public ShuffleFeature([NotNull] IGameSystemFactory gameSystemFactory,
				[NotNull] StateContext stateContext, [NotNull] GameContext gameContext) {
			if (gameSystemFactory == null) {
				throw new ArgumentNullException(nameof(gameSystemFactory));
			}

			if (stateContext == null) {
				throw new ArgumentNullException(nameof(stateContext));
			}

			if (gameContext == null) {
				throw new ArgumentNullException(nameof(gameContext));
			}

			_stateContext = stateContext;
			_matched = gameContext.GetGroup(GameMatcher.Matched);
			_locks = gameContext.GetGroup(GameMatcher.AnimationLocked);
			_shuffled = gameContext.GetGroup(GameMatcher.Swappable);

			AddSystems(gameSystemFactory);
			_entitiesBuffer = new List<GameEntity>();
		}

		public override void Execute() {
			var state = this._stateContext;
			// Setting the processed flag after the run means the cycles execute only once per
			// shuffle request.
			if (state.isShuffle && !state.shuffleEntity.isIntentProcessed) {
				base.Execute();
				state.shuffleEntity.isIntentProcessed = true;
			}
		}

		public override void Cleanup() {
			base.Cleanup();
			
			var stateContext = this._stateContext;
			if (stateContext.isShuffle) {
				var state = stateContext.shuffleEntity;
				// While any element is still animation-locked, the shuffle state entity is kept
				// and cleanup is retried on later calls.
				if (state.isIntentProcessed && this._locks.count == 0) {
					state.isDestroyed = true;

					var buffer = _entitiesBuffer;

					var elements = _shuffled.GetEntities(buffer);
					for (int i = 0, cnt = elements.Count; i < cnt; i++) {
						var entity = elements[i];
						entity.MatchDemand(false);
					}
				}
			}
		}

		protected override bool IsAnotherCycleRequired() {
			// Another cycle is needed only while no move was found and nothing on the field is
			// matched. A shuffle that produces a ready match therefore also stops the loop.
			return !this._stateContext.hasAvailablePlayerAction && this._matched.count == 0;
		}

		protected override int GetMaxCyclesPerCall() {
			return CYCLE_LIMIT;
		}

		/// <summary>
		/// A new state entity carries both the failed-state intent and the Fail reason.
		/// </summary>
		protected override void OnLoopLimitExceeded() {
			var state = this._stateContext.CreateEntity();
			state.isFailedGameStateIntent = true;
			state.AddFinishGameReason(FinishGameReason.Fail);
		}

		/// <summary>
		/// The shuffle runs first, then the move search, then match demand and colour matching, so
		/// the search sees the freshly shuffled field.
		/// </summary>
		private void AddSystems([NotNull] IGameSystemFactory gameSystemFactory) {
			Add(gameSystemFactory.CreateMatchedRemove());
			Add(gameSystemFactory.CreateShuffle());
			Add(gameSystemFactory.CreateFindAvailablePlayerActionsFeature());
			Add(gameSystemFactory.CreateShuffleMatchDemand());
			Add(gameSystemFactory.CreateMatchByColor(true));
		}
	}
}
