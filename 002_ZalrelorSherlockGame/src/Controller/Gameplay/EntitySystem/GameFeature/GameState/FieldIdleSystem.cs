/*
 * Decides when the field counts as idle and stores that as the FieldIdle flag on the game-data
 * entity. Any entity gaining a field-affecting component in the game or state context clears idle
 * at once. Cleanup sets idle only after two consecutive passes with no such entities, using
 * isFieldIdleIntent on the state context as the flag carried between them.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState
{
	public class FieldIdleSystem : SystemBase, IFieldIdleSystem
	{
		public FieldIdleSystem(
			[NotNull] GameContext gameContext,
			[NotNull] StateContext stateContext)
		{
			if (gameContext == null)
				throw new ArgumentNullException(nameof(gameContext));
			if (stateContext == null)
				throw new ArgumentNullException(nameof(stateContext));

			_gameContext = gameContext;
			_stateContext = stateContext;

			// One group per context, over entities carrying IAffectFieldComponent implementations,
			// so either context can break idleness.
			_affectFieldGameEntities = _gameContext.GetGroup(InterfaceMatcher.AnyImplOf<IAffectFieldComponent>(_gameContext));
			_affectFieldStateEntities = _stateContext.GetGroup(InterfaceMatcher.AnyImplOf<IAffectFieldComponent>(_stateContext));
		}

		public void Initialize()
		{
			_affectFieldGameEntities.OnEntityAdded += OnAffectFieldEntityAdded;
			_affectFieldStateEntities.OnEntityAdded += OnAffectFieldEntityAdded;
		}

		public void Cleanup()
		{
			if (_gameContext.isGameData)
			{
				var idle = _gameContext.gameDataEntity.isFieldIdle;
				var hasEntities = _affectFieldGameEntities.count > 0 || _affectFieldStateEntities.count > 0;
				var intent = _stateContext.isFieldIdleIntent;

				// The intent is consumed on every pass, so it survives only one Cleanup: pass N
				// with no entities sets it, and pass N+1 with still none sets idle; an entity
				// added in between or present in N+1 restarts the wait.
				_stateContext.isFieldIdleIntent = false;
				if (!idle)
				{
					if (!hasEntities)
					{
						if (intent)
							SetIdle(true);
						else
							_stateContext.isFieldIdleIntent = true;
					}
				}
			}
		}

		public void TearDown()
		{
			_affectFieldGameEntities.OnEntityAdded -= OnAffectFieldEntityAdded;
			_affectFieldStateEntities.OnEntityAdded -= OnAffectFieldEntityAdded;
		}

		private void OnAffectFieldEntityAdded<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
			where TEntity : class, IEntity
		{
			if (_gameContext.isGameData)
			{
				_stateContext.isFieldIdleIntent = false; // так как любое действие обрывает "пассивное ожидание"
				SetIdle(false);
			}
		}

		private void SetIdle(bool idle)
		{
			_gameContext.gameDataEntity.isFieldIdle = idle;
		}

		private GameContext _gameContext;
		private StateContext _stateContext;
		private IGroup<GameEntity> _affectFieldGameEntities;
		private IGroup<StateEntity> _affectFieldStateEntities;
	}
}
