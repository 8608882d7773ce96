/*
 * Applies the hammer booster to each game entity flagged ApplyBoosterHammer, once it is neither
 * locked for booster use nor destroyed. For each one it clears the request flag, hits the entity
 * with TopDownHit, and creates a new entity with SpendBooster. SpendBoosterApplySystem collects
 * that entity to spend the booster and return to play.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    /// <summary>
    /// Система для применения бустера Молоток.
    /// </summary>
    public class ApplyBoosterHammerSystem : Entitas.ReactiveSystem<GameEntity>, IApplyBoosterHammerSystem
    {
#region BasicComponents
        private GameContext _gameContext;
#endregion
        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ApplyBoosterHammerSystem([NotNull] GameContext gameContext) : base(
            gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
        }

        /// <inheritdoc />
        protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            // ApplyBoosterLockSystem sets ApplyBoosterLocked while a booster animation refers to
            // the entity. When that lock is cleared, the entity matches again and is collected.
            return context.CreateCollector(
                GameMatcher
                    .AllOf(GameMatcher.ApplyBoosterHammer)
                    .NoneOf(GameMatcher.ApplyBoosterLocked,
                        GameMatcher.Destroyed));
        }

        /// <inheritdoc />
        protected override bool Filter(GameEntity entity)
        {
            return entity.isApplyBoosterHammer && !entity.isApplyBoosterLocked && !entity.isDestroyed;
        }

        /// <inheritdoc />
        protected override void Execute(List<GameEntity> entities)
        {
            GameContext gameContext = _gameContext;
            for (int i = 0, c = entities.Count; i < c; i++)
            {
                // The request flag is cleared before the hit, so the entity leaves the trigger
                // group and is not handled twice.
                entities[i].isApplyBoosterHammer = false;
                entities[i].TopDownHit();
                // One spend request is created for every hammered element in the batch.
                gameContext.CreateEntity().isSpendBooster = true;
            }
        }
    }
}
