/*
 * Debug view that fires an Animator trigger by name and stores a callback, which
 * AnimationCompleted invokes once and then forgets.
 */
using Zalrelor.Sherlock.Game.View;
using System;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Debug.Animation
{
    [ExcludeFromCodeCoverage]
    public class DebugAnimationView : View
    {
        public Animator animator;
        
        protected Action _animationCompletedAction;
        
        private static bool HasParameter(string paramName, Animator animator)
        {
            foreach (var param in animator.parameters)
            {
                if (param.name == paramName) return true;
            }

            return false;
        }

        public virtual void TriggerAnimation(string animationName, Action animationCompletedAction)
        {
            if (animator == null) throw new NullReferenceException(nameof(animator));
            
            // Accepts a parameter of any type with that name; an unknown name throws
            // ArgumentException before any callback is stored.
            if (!HasParameter(animationName, animator))
                throw new ArgumentException();

            _animationCompletedAction = animationCompletedAction;
            animator.SetTrigger(animationName);
        }

        /// <summary>
        /// Событие завершения анимации
        /// </summary>
        public void AnimationCompleted()
        {
            // The field is cleared before invoking, so the callback can start another animation
            // and store its own callback, and a second AnimationCompleted call does nothing.
            var action = _animationCompletedAction;
            _animationCompletedAction = default;
            action?.Invoke();
        }
    }
}
