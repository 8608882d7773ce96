/*
 * Raises the hint intent flag whenever an AvailablePlayerAction appears on a state entity that is
 * not destroyed; HintDelaySystem later consumes that flag to schedule the hint.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    public class HintAnimationIntentSystem : ReactiveSystemBase<StateEntity>, IHintAnimationIntentSystem
    {
        public HintAnimationIntentSystem([NotNull] StateContext stateContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.AvailablePlayerAction).NoneOf(StateMatcher.Destroyed));
        }

        protected override bool Filter(StateEntity entity)
        {
            return entity.hasAvailablePlayerAction && !entity.isDestroyed;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            // The component is meant to be unique, so extra entities only log a warning and just
            // the first one is flagged. Indexing entities[0] relies on the batch never being
            // empty.
            if (entities.Count > 1)
            {
                LogWarn($"AvailablePlayerActionComponent is unique, there should not be multiple entities with it");
            }

            entities[0].isHintAnimationIntent = true;
        }
    }
}
