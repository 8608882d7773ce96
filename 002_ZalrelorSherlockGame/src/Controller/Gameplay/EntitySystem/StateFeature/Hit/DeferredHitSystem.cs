/*
 * Resolves queued hit intents against the board. Each collected state entity that carries a hit
 * intent and is not animation-locked, processed or destroyed looks up the main layer element at
 * the intent's position. That element is hit top-down only if it is enabled, not collected and not
 * destroyed. Every collected intent is then flagged processed whether or not anything was hit,
 * which is the condition the destroy system waits for.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit
{
    using StateEntities = List<StateEntity>;

    public class DeferredHitSystem : ReactiveSystemBase<StateEntity>, IDeferredHitSystem
    {
        private GameContext _gameContext;

        public DeferredHitSystem([NotNull] StateContext stateContext, [NotNull] GameContext gameContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));

            _gameContext = gameContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.HitIntent)
                                                        .NoneOf(StateMatcher.AnimationLocked,
                                                                StateMatcher.IntentProcessed, StateMatcher.Destroyed));
        }

        protected override bool Filter(StateEntity entity)
        {
            // Filter repeats the collector's conditions because an entity can gain a lock, the
            // processed flag or the destroyed flag between collection and Execute.
            return entity.hasHitIntent && !entity.isAnimationLocked && !entity.isIntentProcessed &&
                   !entity.isDestroyed;
        }

        protected override void Execute(StateEntities entities)
        {
            var totalLength = entities.Count;
            var context = _gameContext;
            for (var i = 0; i < totalLength; ++i)
            {
                var entity = entities[i];

                var target = context.GetMainLayerElementAtPos(entity.hitIntent.position);

                if (target != null && target.isEnabled && !target.isCollected && !target.isDestroyed)
                {
                    target.TopDownHit();
                }

                // Setting the flag takes the entity out of this system's matcher, so the same
                // intent is not applied twice while the flag stays set.
                entity.isIntentProcessed = true;
            }
        }
    }
}
