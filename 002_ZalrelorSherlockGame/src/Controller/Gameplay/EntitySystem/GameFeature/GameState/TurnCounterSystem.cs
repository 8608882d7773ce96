/*
 * Advances the turn counter by one when a game entity gains the TurnComplete flag, then clears
 * that flag.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState
{
	/// <summary>
	/// Собственно счетчик ходов.
	/// Для корректной работы, например, бустеров, он должен вызываться после определения состояния игры (чтобы знать, что был действительно ход).
	/// </summary>
	public class TurnCounterSystem : ReactiveSystem<GameEntity>, ITurnCounterSystem
	{
		public TurnCounterSystem([NotNull] GameContext gameContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
		{
			_gameContext = gameContext;
		}

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
		{
			return context.CreateCollector(
				GameMatcher.TurnComplete.Added());
		}

		protected override bool Filter(GameEntity entity)
		{
			// The flag is rechecked because it may have been cleared after the entity was
			// collected.
			return entity.isTurnComplete;
		}

		protected override void Execute(List<GameEntity> entities)
		{
			// Increments once per batch regardless of how many entities were collected, e.g. a
			// count of 7 becomes 8; without a counter entity the flag is left set.
			if (_gameContext.hasTurnCounter)
			{
				var counterEntity = _gameContext.turnCounterEntity;
				var value = counterEntity.turnCounter.turnCount;
				counterEntity.ReplaceTurnCounter(value + 1);

				entities[0].isTurnComplete = false;
			}
		}

		private GameContext _gameContext;
	}
}
