/*
 * Looks for a move the player can make by trying every pair of neighbouring cells through a chain
 * of swap and match systems, and stops at the first pair that records an available player action.
 * A search runs only when the field exists, there is no tutorial, and either a search intent is
 * pending (field idle, playing state) or a shuffle request is still unprocessed. During the
 * search, position changes are flagged as temporary, so position listeners that check that flag
 * ignore the trial swaps. If no swap works, the first touch-activatable combo is offered instead;
 * if there is none, a shuffle is requested. The turn-complete flag is saved first and restored at
 * the end.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle {
	public class FindAvailablePlayerActionsFeature : Feature, IFindAvailablePlayerActionsFeature {
		/// <summary>
		/// Filters are tried in this order, and the first one under which any swap gives an action
		/// wins. Element swaps are therefore preferred over super-combo activation and combo swaps.
		/// </summary>
		private static readonly PlayerActionFilter[] _filterPriority = new PlayerActionFilter[] {
			PlayerActionFilter.ElementSwap,
			PlayerActionFilter.SuperComboActivate,
			PlayerActionFilter.ComboSwapActivate
		};

		private GameContext _gameContext;
		private InputContext _inputContext;
		private StateContext _stateContext;
		private IRandomGenerator _rng;

		private Entitas.IGroup<GameEntity> _touchActivatable;
		/// <summary>
		/// Reusable list passed to GetEntities, so no list is allocated per search; it is cleared
		/// at the end of every Execute.
		/// </summary>
		private List<GameEntity> _touchActivatableCache;

		public FindAvailablePlayerActionsFeature([NotNull] IGameSystemFactory gameSystemFactory,
				[NotNull] IRandomGenerator rng,
				[NotNull] InputContext inputContext,
				[NotNull] GameContext gameContext,
				[NotNull] StateContext stateContext) {
			if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));
			if (inputContext == null) throw new ArgumentNullException(nameof(inputContext));
			if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));
			if (rng == null) throw new ArgumentNullException(nameof(rng));

			this._gameContext = gameContext;
			this._inputContext = inputContext;
			this._stateContext = stateContext;
			this._rng = rng;
			this._touchActivatable = _gameContext.GetGroup(GameMatcher
					.AllOf(GameMatcher.ComboTouchActivatable)
					.NoneOf(GameMatcher.Destroyed,
						GameMatcher.Collected));

			// The added systems never run on their own here, because Execute does not call the
			// base Execute; they run only through TrySwapPairwise, once per tried swap.
			AddSystems(gameSystemFactory);

			this._touchActivatableCache = new List<GameEntity>();
		}

		public override void Execute() {
			var stateContext = this._stateContext;
			var gameContext = this._gameContext;
			var searchIntended = stateContext.isFindAvailablePlayerActionsIntent &&
					gameContext.isFieldIdle && stateContext.IsPlayingState();
			var shuffleIntended = stateContext.isShuffle &&
					!stateContext.shuffleEntity.isIntentProcessed;
			var doSearch = gameContext.hasField && !stateContext.hasTutorial &&
					(searchIntended || shuffleIntended);

			if (doSearch) {
				// The trial swaps may change the turn-complete flag, so its value is kept here and
				// written back after the search.
				var isTurnComplete = gameContext.isTurnComplete;
				stateContext.isPositionChangesTemporary = true;
				// Clears any action left from an earlier search, so the loop condition and the
				// fallback check see only this search's result.
				if (stateContext.hasAvailablePlayerAction) {
					stateContext.RemoveAvailablePlayerAction();
				}

				var field = gameContext.field;
				var priority = _filterPriority;
				var fieldWidth = field.width;
				var fieldHeight = field.height;
				// The random start cell and axis make the suggested move vary between searches.
				// The same start is reused for every filter.
				var startX = _rng.Next(fieldWidth);
				var startY = _rng.Next(fieldHeight);
				var startHorizontal = _rng.Next(2) == 0;

				for (int i = 0, priorityCount = priority.Length;
						i < priorityCount && !stateContext.hasAvailablePlayerAction;
						i++) {
					var filter = priority[i];
					stateContext.ReplacePlayerActionFilter(filter);
					// If the first axis yields nothing, the same filter is retried with pairs
					// along the other axis.
					if (!TrySwapPairwise(fieldWidth, fieldHeight, startX, startY, startHorizontal)) {
						TrySwapPairwise(fieldWidth, fieldHeight, startX, startY, !startHorizontal);
					}
				}

				stateContext.RemovePlayerActionFilter();
				if (!stateContext.hasAvailablePlayerAction) {
					var touchActivatableGroup = this._touchActivatable;
					var cache = this._touchActivatableCache;
					if (touchActivatableGroup.count > 0) {
						var list = touchActivatableGroup.GetEntities(cache);
						// Only the first entity of the group is used; -1 and null stand for no
						// partner and no matched ids.
						var comboTouchActivatable = list[0];
						stateContext.SetAvailablePlayerAction(comboTouchActivatable.GetId(), -1, null);
					}
					else {
						// No swap and no touchable combo exists, so a shuffle is requested.
						stateContext.isShuffle = true;
					}
				}

				stateContext.isFindAvailablePlayerActionsIntent = false;
				stateContext.isPositionChangesTemporary = false;
				if (gameContext.isGameData) {
					gameContext.gameDataEntity.isTurnComplete = isTurnComplete;
				}
			}

			// Runs every frame, including frames with no search.
			_touchActivatableCache.Clear();
		}

		/// <summary>
		/// Walks the full length of the primary axis and, on each line, the length-minus-one
		/// neighbour pairs along the secondary axis, both starting at the random offset and
		/// wrapping around. For example, horizontal with width 4, height 5, startX 2, startY 3:
		/// columns are visited in the order 2,3,0,1, and rows in the order 3,0,1,2 pair with row+1,
		/// so each neighbour pair is tried exactly once. With a secondary length of 1 the inner
		/// loop never runs and the result is false.
		/// </summary>
		private bool TrySwapPairwise(int fieldWidth, int fieldHeight, int startX, int startY, bool horizontal) {
			var startAlongPrimary = horizontal ? startX : startY;
			var startAlongSecondary = horizontal ? startY : startX;
			var fieldAlongPrimary = horizontal ? fieldWidth : fieldHeight;
			var fieldAlongSecondary = horizontal ? fieldHeight : fieldWidth;

			for (int i = 0, maxLoopPrimary = fieldAlongPrimary; i < maxLoopPrimary; i++) {
				var shiftPrimary = (startAlongPrimary + i) % fieldAlongPrimary;
				for (int j = 0, maxLoopSecondary = fieldAlongSecondary - 1; j < maxLoopSecondary; j++) {
					// The modulo uses the number of pairs, not the field length, so next never
					// goes past the last cell.
					var shiftSecondary = (startAlongSecondary + j) % maxLoopSecondary;
					var next = shiftSecondary + 1;

					var firstPosition = GetPosition(shiftPrimary, shiftSecondary, horizontal);
					var secondPosition = GetPosition(shiftPrimary, next, horizontal);
					// Each trial creates its own swap-input entity, then runs every child system
					// once in the order they were added.
					var inputEntity = this._inputContext.CreateEntity();
					inputEntity.AddSwapInput(firstPosition, secondPosition);

					for (int k = 0, executeSystemCount = _executeSystems.Count; k < executeSystemCount; k++) {
						var executeSystem = _executeSystems[k];
						executeSystem.Execute();
					}

					if (_stateContext.hasAvailablePlayerAction) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Maps (primary, secondary) to (x, y) when horizontal and to (y, x) otherwise.
		/// </summary>
		private Position GetPosition(int a, int b, bool horizontalA) {
			return horizontalA ? new Position(a, b) : new Position(b, a);
		}

		/// <summary>
		/// The chain runs in this order for every trial swap.
		/// </summary>
		private void AddSystems(IGameSystemFactory gameSystemFactory) {
			Add(gameSystemFactory.CreateSwapInputVerify());
			Add(gameSystemFactory.CreateSwap());
			Add(gameSystemFactory.CreateMatchByColor(true));
			Add(gameSystemFactory.CreateSwapVerifySystem());
			Add(gameSystemFactory.CreatePotentialSwap());
			Add(gameSystemFactory.CreateMatchedRemove());
			Add(gameSystemFactory.CreateSwapInputClear());
		}
	}
}
