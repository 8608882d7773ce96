/*
 * Completes a trial swap after the swap and match systems have run. It handles each swap pair
 * once, from its source side. A successful pair has its two positions exchanged back and its
 * success and combo markers cleared, and the first such pair becomes the available player action,
 * together with the other members of its match. A failed pair has its cancel flags cleared. Both
 * entities then lose their swap intent.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;
using UnityEngine.Assertions;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle {
	public class PotentialSwapSystem : IPotentialSwapSystem {
		private GameContext _gameContext;
		private StateContext _stateContext;
		private Entitas.IGroup<GameEntity> _swapIntents;
		private Entitas.IGroup<GameEntity> _matched;

		private List<GameEntity> _intentCache;
		private List<GameEntity> _matchedCache;
		private List<int> _matchedIdsCache;

		public PotentialSwapSystem([NotNull] GameContext gameContext,
				[NotNull] StateContext stateContext) {
			if (gameContext == null) {
				throw new ArgumentNullException(nameof(gameContext));
			}

			if (stateContext == null) {
				throw new ArgumentNullException(nameof(stateContext));
			}

			_gameContext = gameContext;
			_stateContext = stateContext;
			_swapIntents = gameContext.GetGroup(GameMatcher.SwapIntent);
			_matched = _gameContext.GetGroup(GameMatcher.Matched);
			_intentCache = new List<GameEntity>();
			_matchedCache = new List<GameEntity>();
			_matchedIdsCache = new List<int>();
		}

		public void Execute() {
			// Later successful pairs in the same call are still reverted and cleaned up, but they
			// do not replace the recorded action.
			bool alreadyRegistered = false; // Последующие потенциальные комбинации не регистрируем

			var intents = _swapIntents.GetEntities(_intentCache);
			var intentsCount = intents.Count;
			for (var i = 0; i < intentsCount; i++) {
				var entity = intents[i];
				var intent = entity.hasSwapIntent ? entity.swapIntent : null;
				// Only the source side is handled, and its partner is found through linkedId, so
				// each pair is processed once.
				if (intent != null && intent.isSource) {
					var linkedEntity = _gameContext.GetEntityWithId(intent.linkedId);

					if (entity.isSwapSucceed) {
						// Exchanges the two positions, undoing the trial swap so the field looks
						// the same as before the probe.
						var entityPosition = entity.position.value;
						var linkedPosition = linkedEntity.position.value;
						entity.ReplacePosition(linkedPosition);
						linkedEntity.ReplacePosition(entityPosition);
						entity.isSwapSucceed = false;
						linkedEntity.isSwapSucceed = false;
						entity.isSwapComboMarker = false;
						linkedEntity.isSwapComboMarker = false;

						if (!alreadyRegistered) {
							alreadyRegistered = true;
							RegisterAvailablePlayerAction(entity, linkedEntity);
						}
					}
					else {
						entity.isSwapCanceled = false;
						linkedEntity.isSwapCanceled = false;
					}

					entity.RemoveSwapIntent();
					linkedEntity.RemoveSwapIntent();
				}
			}

			_intentCache.Clear();
			_matchedCache.Clear();
			_matchedIdsCache.Clear();
		}

		/// <summary>
		/// Whichever of the two has a Matched component becomes the primary entity. If neither has
		/// one, the second entity becomes primary and the matched id list stays empty.
		/// </summary>
		private void RegisterAvailablePlayerAction(GameEntity swapPrimary, GameEntity swapSecondary) {
			GameEntity matchPrimary;
			GameEntity matchSecondary;

			if (swapPrimary.hasMatched) {
				matchPrimary = swapPrimary;
				matchSecondary = swapSecondary;
			}
			else {
				matchPrimary = swapSecondary;
				matchSecondary = swapPrimary;
			}

			var matchedIds = _matchedIdsCache;
			if (matchPrimary.hasMatched) {
				var entities = _matched.GetEntities(_matchedCache);
				var matchId = matchPrimary.matched.matchId;

				for (int i = 0, count = entities.Count; i < count; i++) {
					GameEntity entity = entities[i];
					// Collects the other entities in the same match group, leaving out the swapped
					// pair itself.
					if (entity.matched.matchId == matchId && entity != matchPrimary &&
							entity != matchSecondary) {
						matchedIds.Add(entity.GetId());
					}
				}
			}

			// ToArray makes a new array, so clearing the id cache in Execute does not empty the
			// stored action.
			_stateContext.SetAvailablePlayerAction(matchPrimary.GetId(), matchSecondary.GetId(),
				matchedIds.ToArray());
		}
	}
}
