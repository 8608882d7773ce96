/*
 * Groups the hint systems into one Entitas feature and adds them in their run order: intent
 * marking, delay scheduling, hint display, then hiding. With this order, an intent raised in a
 * cycle reaches HintDelaySystem in that same cycle, and HintHideSystem sees whatever the earlier
 * systems started.
 */
using System;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    public class HintFeature : Feature, IHintFeature
    {
        public HintFeature([NotNull] IAnimationSystemFactory animationSystemFactory,
                           [NotNull] IFieldView fieldView)
            : base("Hint feature")
        {
            if (animationSystemFactory == null)
            {
                throw new ArgumentNullException(nameof(animationSystemFactory));
            }
            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }

            AddSystems(animationSystemFactory, fieldView);
        }

        private void AddSystems(IAnimationSystemFactory animationSystemFactory,
                                IFieldView fieldView)
        {
            Add(animationSystemFactory.CreateHintAnimationIntent());
            Add(animationSystemFactory.CreateHintDelay());
            Add(animationSystemFactory.CreateHintDisplay(fieldView));
            Add(animationSystemFactory.CreateHintHide());
        }
    }
}
