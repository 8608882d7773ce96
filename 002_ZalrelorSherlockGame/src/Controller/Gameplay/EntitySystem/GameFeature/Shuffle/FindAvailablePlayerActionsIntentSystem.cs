using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle {
	/// <summary>
	/// Asks for a move search on the first frame and after any non-temporary change in an element's
	/// position.
	/// </summary>
	public class FindAvailablePlayerActionsIntentSystem : IFindAvailablePlayerActionsIntentSystem {
		private GameContext _gameContext;
		private StateContext _stateContext;
		private Entitas.IGroup<GameEntity> _positionChanged;
		private bool _positionChangeDetected;
		private bool _firstCheckPerformed;

		public FindAvailablePlayerActionsIntentSystem([NotNull] GameContext gameContext,
				[NotNull] StateContext stateContext) {
			if (gameContext == null) {
				throw new ArgumentNullException(nameof(gameContext));
			}

			if (stateContext == null) {
				throw new ArgumentNullException(nameof(stateContext));
			}

			_gameContext = gameContext;
			_stateContext = stateContext;
		}

		public void Initialize() {
			_positionChangeDetected = false;
			_firstCheckPerformed = false;
			_positionChanged = _gameContext.GetGroup(GameMatcher.Position);
			_positionChanged.OnEntityAdded += OnPositonChange;
			_positionChanged.OnEntityRemoved += OnPositonChange;
		}

		public void Execute() {
			var hasChangesDetected = _positionChangeDetected;
			var hasPerformedFirstCheck = _firstCheckPerformed;

			// Сбрасываем флаг изменения позиции на всякий случай в начале, чтобы не потерять вызов OnPositonChange
			_positionChangeDetected = false;
			// The flags are read, then reset before the intent is set, so a change raised during
			// this frame is still seen on the next one.
			_firstCheckPerformed = true;

			// Если были обнаружены изменения либо это первый запрос на поиск
			if (hasChangesDetected || !hasPerformedFirstCheck) {
				_stateContext.isFindAvailablePlayerActionsIntent = true;
			}
		}

		public void TearDown() {
			_positionChanged.OnEntityAdded -= OnPositonChange;
			_positionChanged.OnEntityRemoved -= OnPositonChange;
		}

		private void OnPositonChange(Entitas.IGroup<GameEntity> group, GameEntity entity, int index,
				Entitas.IComponent component) {
			// Считаем, что была замена позиция для всех элементов. Это нужно делать здесь по
			// причине того, что после обработки fieldSyncEvent позиция могла вернуться в исходную,
			// но все равно запустился поиск комбинаций
			if (!_positionChangeDetected && !_stateContext.isPositionChangesTemporary) {
				_positionChangeDetected = true;
			}
		}
	}
}
