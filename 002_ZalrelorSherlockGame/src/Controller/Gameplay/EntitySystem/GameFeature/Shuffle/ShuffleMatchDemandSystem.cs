using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle {
	/// <summary>
	/// Handles pieces whose match demand was only potential. If no player action was found, they
	/// now get a real match demand.
	/// </summary>
	public class ShuffleMatchDemandSystem : IShuffleMatchDemandSystem {
		private StateContext _stateContext;
		private Entitas.IGroup<GameEntity> _potentialDemands;

		private List<GameEntity> _potentialDemandBuffer;

		public ShuffleMatchDemandSystem([NotNull] StateContext stateContext,
				[NotNull] GameContext gameContext) {
			if (stateContext == null) {
				throw new ArgumentNullException(nameof(stateContext));
			}

			if (gameContext == null) {
				throw new ArgumentNullException(nameof(gameContext));
			}

			this._stateContext = stateContext;
			this._potentialDemands = gameContext.GetGroup(GameMatcher.PotentialMatchDemand);
			this._potentialDemandBuffer = new List<GameEntity>();
		}

		public void Execute() {
			var clearDemands = !this._stateContext.hasAvailablePlayerAction;
			// В наличии потенциальные матчи с требованием матча, так как это не было сделано при
			// первичном запросе на схлопывание (это было невозможно на момент запроса)
			var potentialDemandBuffer = _potentialDemandBuffer;
			var entities = _potentialDemands.GetEntities(potentialDemandBuffer);
			for (int i = 0, count = entities.Count; i < count; i++) {
				var entity = entities[i];
				// The potential flag is always cleared, whether or not a match demand is added.
				entity.isPotentialMatchDemand = false;
				// Добавляем компонент матча, так как при первом запросе это не получилось
				if (clearDemands) {
					entity.MatchDemand(true);
				}
			}

			potentialDemandBuffer.Clear();
		}
	}
}
