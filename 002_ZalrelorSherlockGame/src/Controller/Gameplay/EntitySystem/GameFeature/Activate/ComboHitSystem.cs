/*
 * Turns a hit on a bomb, line or dynamite combo into its activation. A collector over three groups
 * picks up combos that gain a hit while they are positioned and not collected, destroyed or
 * grid-locked. Each combo is flagged to activate, loses its hit, and leaves a hit-applied record
 * at its position in the state context. The activate flag is what LineComboActivationSystem and
 * RadialExplosionSystem react to.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class ComboHitSystem : ReactiveSystemBase<GameEntity>, IComboHitSystem
    {
        private StateContext _stateContext;
       
        public ComboHitSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext) : base(gameContext ?? throw new System.ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null) 
                throw new ArgumentNullException(nameof(stateContext));
            _stateContext = stateContext;
        }

        /// <summary>
        /// Each combo type gets its own group with the same exclusions, and only additions to those
        /// groups are collected.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            new Collector<GameEntity>(new[] { GetGroup(context, GameMatcher.BombCombo)
                , GetGroup(context, GameMatcher.LineCombo)
                , GetGroup(context, GameMatcher.DynamiteCombo)
            }, new[] { GroupEvent.Added, GroupEvent.Added, GroupEvent.Added });

        /// <summary>
        /// The filter repeats the group conditions, so a combo whose state changed between
        /// collection and execution is skipped.
        /// </summary>
        protected override bool Filter(GameEntity entity) => entity.hasPosition && entity.hasHit && !entity.isCollected &&
                                                             !entity.isDestroyed && !entity.isHitMatchedGridLocked && 
                                                             (entity.isBombCombo || entity.isDynamiteCombo || entity.hasLineCombo);
                                                             

        protected override void Execute(List<GameEntity> entities)
        {
            var stateContext = _stateContext;
            
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var comboEntity = entities[i];

                comboEntity.isComboActivate = true;

                // Removing the hit takes the combo out of all three groups, so the same hit is not
                // handled twice; a later hit re-adds it.
                comboEntity.RemoveHit();

                stateContext.CreateEntity().AddHitApplied(comboEntity.position.value);
            }
        }

        private IGroup<GameEntity> GetGroup(IContext<GameEntity> context, IMatcher<GameEntity> matcher) =>
            context.GetGroup(GameMatcher
                .AllOf(GameMatcher.Position, GameMatcher.Hit, matcher)
                .NoneOf(GameMatcher.Collected, GameMatcher.Destroyed, GameMatcher.HitMatchedGridLocked));
    }
}
