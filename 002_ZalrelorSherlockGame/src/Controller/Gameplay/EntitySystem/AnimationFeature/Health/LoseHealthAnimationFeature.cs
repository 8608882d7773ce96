/*
 * Collects the lose-health animation systems into one feature and adds the cover system before the
 * default one. The cover system therefore runs first each time the feature executes.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health
{
    public class LoseHealthAnimationFeature : Feature, ILoseHealthAnimationFeature
    {
        public LoseHealthAnimationFeature(
            [NotNull] IAnimationSystemFactory animationSystemFactory) : base("Lose health animation feature")
        {
            if (animationSystemFactory == null) throw new ArgumentNullException(nameof(animationSystemFactory));

            Init(animationSystemFactory);
        }

        private void Init(IAnimationSystemFactory animationSystemFactory)
        {
            Add(animationSystemFactory.CreateCoverLoseHealthAnimation());
            Add(animationSystemFactory.CreateDefaultLoseHealthAnimation());
        }
    }
}
