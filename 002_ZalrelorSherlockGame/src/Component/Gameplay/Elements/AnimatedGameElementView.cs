/*
 * Shows a game element's named state through an animation. If the state's animation has almost
 * zero duration, the view is set to its first frame; otherwise the animation is played. A missing
 * animation or a badly set up view is logged as an error and the caller gets no exception.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Gameplay.Elements
{
    public class AnimatedGameElementView : GameplayAnimatedView, IAnimatedGameElementView
    {
        public void SetState(string state)
        {
            try
            {
                // Если длительность анимации 0, значит анимация подразумевает смену состояния отображения
                // на которое нет анимации. Такая анимация должна быть выставлена на первый кадр
                if (Math.Abs(GetAnimationDurationSeconds(state)) < .0001f)
                {
                    // Durations under 0.0001 seconds, for example 0.00005, count as zero and take
                    // this branch.
                    SetAnimationPosition(state, 0);
                }
                else
                {
                    Play(state, true, 1, true);
                }
            }
            catch (ArgumentException e)
            {
                // An ArgumentException is treated as an unknown state name and is logged, not
                // rethrown.
                LogUtil.Error($"Animation not found: {state} ({this}). Ex: {e}", nameof(AnimatedGameElementView),
                    nameof(SetState));
            }
            catch (InvalidOperationException e)
            {
                LogUtil.Error($"{this} was not set up correctly (state={state}). Ex: {e}", nameof(AnimatedGameElementView),
                    nameof(SetState));
            }
        }

        public override string ToString()
        {
            return $"{nameof(AnimatedGameElementView)}{{name={name}}}";
        }
    }
}
