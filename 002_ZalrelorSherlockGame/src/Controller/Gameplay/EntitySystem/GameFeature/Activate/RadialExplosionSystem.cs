/*
 * Activates bomb and dynamite combos by requesting a radial hit around each one. Two groups, one
 * per combo type, feed the collector with entities that gained the activate flag while positioned
 * and not collected, activation-locked, destroyed or grid-locked. Each collected combo is marked
 * collected, and CreateRadialHit is called on the state context with the combo's position and a
 * radius chosen by its type.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class RadialExplosionSystem : ComboActivationSystem, IRadialExplosionComboActivateSystem
    {
        private StateContext _stateContext;
        
        public RadialExplosionSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext
        ) : base(gameContext)
        {
            if (stateContext == null) 
                throw new ArgumentNullException(nameof(stateContext));
            
            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => new Collector<GameEntity>(
            new[]{GetHitGroup(context, GameMatcher.BombCombo)
                , GetHitGroup(context, GameMatcher.DynamiteCombo)
            }, new[] { GroupEvent.Added, GroupEvent.Added });
        
        protected override bool Filter(GameEntity entity) =>
            (entity.isBombCombo || entity.isDynamiteCombo) &&
            entity.isComboActivate && !entity.isCollected &&
            !entity.isActivationLocked && !entity.isDestroyed &&
            !entity.isHitMatchedGridLocked;

        protected override void Execute(List<GameEntity> entities)
        {
            var stateContext = _stateContext;
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var entity = entities[i];
                // Marking the combo collected first takes it out of both groups, so it activates
                // only once.
                entity.isCollected = true;
                // An entity flagged as both bomb and dynamite gets the bomb radius.
                stateContext.CreateRadialHit(entity, entity.position.value, entity.isBombCombo?Component.GameFeature.Hit.HitRadius.Bomb:HitRadius.Dynamite);
            }
        }
        
        private IGroup<GameEntity> GetHitGroup(IContext<GameEntity> context, IMatcher<GameEntity> matcher) =>
            context.GetGroup(GameMatcher
                .AllOf(matcher, GameMatcher.ComboActivate, GameMatcher.Position)
                .NoneOf(GameMatcher.Collected, GameMatcher.ActivationLocked, GameMatcher.Destroyed,GameMatcher.HitMatchedGridLocked));
    }
}
