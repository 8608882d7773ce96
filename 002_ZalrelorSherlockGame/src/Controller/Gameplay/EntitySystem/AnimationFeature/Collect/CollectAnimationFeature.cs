/*
 * Collects the collect animation systems into one feature and adds them in a fixed order. The
 * specific systems (match effect, cover, goal element, statuette, default goal element, combo,
 * match) come before the default collect system. Intents that the earlier systems clear are
 * already gone when the later systems run.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class CollectAnimationFeature : Feature, ICollectAnimationFeature
    {
        public CollectAnimationFeature(
            [NotNull] IAnimationSystemFactory animationSystemFactory) : base("Lose health animation feature")
        {
            if (animationSystemFactory == null) throw new ArgumentNullException(nameof(animationSystemFactory));

            Init(animationSystemFactory);
        }

        private void Init(IAnimationSystemFactory animationSystemFactory)
        {
	        Add(animationSystemFactory.CreateMatchCollectedEffect());
            Add(animationSystemFactory.CreateCoverCollectAnimation());
            Add(animationSystemFactory.CreateGoalElementCollectAnimation());
	        Add(animationSystemFactory.CreateStatuetteCollectAnimation());
	        Add(animationSystemFactory.CreateDefaultGoalElementCollectAnimation());
            Add(animationSystemFactory.CreateComboMatchCollectAnimation());
            Add(animationSystemFactory.CreateMatchCollectAnimation());
            Add(animationSystemFactory.CreateDefaultCollectAnimation());
        }
    }
}
