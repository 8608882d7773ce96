/*
 * Merges the animated-view, animation-event, Spine-event and manual-update contracts into one
 * gameplay view that can also take another manual-update target.
 */
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    [PublicAPI]
    public interface IGameplayAnimatedView : IAnimatedView, IAnimationEventDispatcher, ISpineEventDispatcher,
        IManualUpdateAnimation
    {
        void SetManualUpdateAnimation(IManualUpdateAnimation manualUpdateAnimation);
    }
}
