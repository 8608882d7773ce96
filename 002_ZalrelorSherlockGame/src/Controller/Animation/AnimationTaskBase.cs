/*
 * Common base for animation tasks: results carry no value, and errors and logs go to the animation
 * domain and log section.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public abstract class AnimationTaskBase : TaskBase<object>
    {
        protected override string errorDomain => AnimationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Animation;
    }
}
