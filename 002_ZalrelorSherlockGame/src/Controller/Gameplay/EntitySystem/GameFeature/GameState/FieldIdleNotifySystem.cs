/*
 * Fires the idle trigger once after the field has stayed idle for NUM_FRAMES Execute calls.
 * Entering the FieldIdle group, which holds the flag FieldIdleSystem sets on the game-data entity,
 * starts the count from zero, and leaving it stops and resets the count. Without a trigger nothing
 * is subscribed and Execute does nothing.
 */
using System;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState
{
	public class FieldIdleNotifySystem : SystemBase, IFieldIdleNotifySystem
	{
		private const int NUM_FRAMES = 5; // Количество кадров для "ожидания" :-)

		public FieldIdleNotifySystem(
			[NotNull] GameContext gameContext,
			[CanBeNull] ITriggerable fieldIdleTrigger)
		{
			_gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
			_fieldIdleTrigger = fieldIdleTrigger;
		}

		public void Initialize()
		{
			if (_fieldIdleTrigger != null)
			{
				var group = _gameContext.GetGroup(GameMatcher.FieldIdle);
				group.OnEntityAdded += OnIdleEntityAdded;
				group.OnEntityRemoved += OnIdleEntityRemoved;
				_idleGroup = group;
			}
		}

		public void Execute()
		{
			if (_fieldIdleTrigger != null)
			{
				var numIdleFrames = _numIdleFrames + 1;
				// The count stops at NUM_FRAMES, so the trigger fires once per idle spell: after
				// an add the stored count goes 1, 2, 3, 4, the fifth call stores 5 and invokes,
				// and a sixth call computes 6 and changes nothing.
				if (_isIdle
					&& numIdleFrames <= NUM_FRAMES)
				{
					if (numIdleFrames == NUM_FRAMES)
						_fieldIdleTrigger.Invoke();

					_numIdleFrames = numIdleFrames;
				}
			}
		}

		public void TearDown()
		{
			var group = _idleGroup;
			if (group != null)
			{
				group.OnEntityAdded -= OnIdleEntityAdded;
				group.OnEntityRemoved -= OnIdleEntityRemoved;
			}

			_isIdle = false;
			_numIdleFrames = 0;
		}

		private void OnIdleEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
		{
			_isIdle = true;
			_numIdleFrames = 0;
		}

		private void OnIdleEntityRemoved(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
		{
			_isIdle = false;
			_numIdleFrames = 0;
		}

		private bool _isIdle;
		private int _numIdleFrames;

		private GameContext _gameContext;
		private ITriggerable _fieldIdleTrigger;
		private IGroup<GameEntity> _idleGroup;
	}
}
