/*
 * Retires hit intents after they have been handled. It reacts to state entities that carry both a
 * hit intent and the processed flag and are not yet destroyed, and it flags each one as destroyed.
 * The processed flag is set by DeferredHitSystem, so an intent is destroyed only after that system
 * has looked at it.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit
{
    using StateEntities = List<StateEntity>;

    public class DestroyProcessedHitIntentSystem : ReactiveSystemBase<StateEntity>,
                                                   IDestroyProcessedHitIntentSystem
    {
        public DestroyProcessedHitIntentSystem([NotNull] StateContext stateContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.HitIntent, StateMatcher.IntentProcessed)
                                                        .NoneOf(StateMatcher.Destroyed));
        }

        protected override bool Filter(StateEntity entity)
        {
            return entity.hasHitIntent && entity.isIntentProcessed && !entity.isDestroyed;
        }

        protected override void Execute(StateEntities entities)
        {
            var totalLength = entities.Count;
            for (var i = 0; i < totalLength; ++i)
            {
                // Only the destroyed flag is set here; actually removing the entity is left to
                // whatever acts on that flag.
                entities[i].isDestroyed = true;
            }
        }
    }
}
