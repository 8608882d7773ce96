/*
 * Applies the explosive booster on the board. It collects positioned game entities flagged for the
 * explosive booster and not destroyed or booster-locked, and clears the flag on each. It then asks
 * the state context for a radial hit of explosive radius centred on the entity, and records one
 * booster spend per application as a new game entity.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class ExplosiveActivationSystem : ReactiveSystemBase<GameEntity>, IExplosiveActivationSystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;
        
        public ExplosiveActivationSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext
        ) : base(gameContext ?? throw new System.ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null) 
                throw new ArgumentNullException(nameof(stateContext));
            
            _gameContext = gameContext;
            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            new Collector<GameEntity>(
                context.GetGroup(GameMatcher.AllOf(GameMatcher.Position, GameMatcher.ApplyBoosterExplosive)
                    .NoneOf(GameMatcher.Destroyed, GameMatcher.ApplyBoosterLocked))
                ,GroupEvent.Added);

        protected override bool Filter(GameEntity entity) => entity.hasPosition && entity.isApplyBoosterExplosive && !entity.isDestroyed && !entity.isApplyBoosterLocked;

        protected override void Execute(List<GameEntity> entities)
        {
            var gameContext = _gameContext;
            var stateContext = _stateContext;

            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var entity = entities[i];

                // Clearing the flag removes the entity from the trigger group, so it is collected
                // again only if the flag is set anew.
                entity.isApplyBoosterExplosive = false;
                stateContext.CreateRadialHit(entity, entity.position.value, Component.GameFeature.Hit.HitRadius.Explosive);
                // Creates one spend entity per applied booster: two boosted cells in one batch
                // create two.
                gameContext.CreateEntity().isSpendBooster = true;
            }
        }
    }
}
