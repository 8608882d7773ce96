/*
 * Creates game-state intent entities on every call. It adds a ready intent while the state is
 * Starting, and a bonus-activation intent once goals are completed and the field is idle. Each is
 * created only when its group is empty, so repeated calls do not produce duplicates.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.State {
	using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

	public class SwitchStateIntentSystem : ISwitchStateIntentSystem {
		private GameContext _gameContext;
		private StateContext _stateContext;
		private Entitas.IGroup<StateEntity> _readyIntentGroup;
		private Entitas.IGroup<StateEntity> _bonusActivationIntentGroup;

		public SwitchStateIntentSystem([NotNull] StateContext stateContext,
				[NotNull] GameContext gameContext) {
			if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));
			if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));

			this._stateContext = stateContext;
			this._gameContext = gameContext;
			this._readyIntentGroup = stateContext.GetGroup(StateMatcher.ReadyGameStateIntent);
			this._bonusActivationIntentGroup = stateContext.GetGroup(StateMatcher.BonusActivationGameStateIntent);
		}

		public void Execute() {
			var gameContext = this._gameContext;
			var stateContext = this._stateContext;

			// Если еще ни разу не переходили в готовность к игре и события не существует
			if (stateContext.hasGameState &&
					stateContext.gameState.current == GameState.Starting &&
					this._readyIntentGroup.count == 0) {
				// After creation the ready-intent group has one entity, which blocks further
				// creation until that entity leaves the group.
				var entity = stateContext.CreateEntity();
				entity.isReadyGameStateIntent = true;
			}

			// The idle-field check delays bonus activation until the field is idle.
			if (stateContext.IsGoalsCompletedState() && gameContext.isFieldIdle &&
					_bonusActivationIntentGroup.count <= 0) {
				var entity = stateContext.CreateEntity();
				entity.isBonusActivationGameStateIntent = true;
			}
		}
	}
}
