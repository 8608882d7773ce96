/*
 * View that plays named animations through an animator wrapper built on demand from a serialized
 * animator field. Play, Stop and position calls all go to that wrapper, while duration lookups
 * need the animator to be the Unity kind. Becoming self-active starts an animator that has not
 * started yet. Managed dispose releases the wrapper, then the animator field, then the base view.
 */
using System;
using Entitas;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    [RequireComponent(typeof(UnityAnimator))]
    public class UnityAnimatedView : View, IAnimatedView
    {
        [SerializeField] private UnityAnimatorField _unityAnimator;
        private AnimatedWithAnimator _animated;

        public string currentAnimationName => animated.currentAnimationName;

        /// <summary>
        /// Resolved on every access from the serialized field through InitField and AutoSetField.
        /// </summary>
        private IAnimator animator => AutoSetField(InitField(ref _unityAnimator));

        /// <summary>
        /// Created once on first use and reused until dispose clears it.
        /// </summary>
        [NotNull]
        private AnimatedWithAnimator animated => _animated ?? (_animated = new AnimatedWithAnimator(animator));

        public float GetAnimationDurationSeconds(string animationName)
        {
            var unityAnimator = animator as IUnityAnimator;
            if (unityAnimator == null)
                throw new InvalidOperationException("Unable to retrieve animation duration - Unity animator is not set");

            return unityAnimator.GetAnimationDurationSeconds(animationName);
        }

        public void Play(string animationName,
            bool loop = false,
            float speedMultiply = 1f,
            bool ignoreMixing = false,
            float animationPosition = -1)
        {
            animated.Play(animationName, loop, speedMultiply, ignoreMixing, animationPosition);
        }

        public void Play(string animationName,
            DidComplete onPlayDidComplete,
            float speedMultiply = 1f,
            bool ignoreMixing = false,
            float animationPosition = -1)
        {
            animated.Play(animationName, onPlayDidComplete, speedMultiply, ignoreMixing, animationPosition);
        }

        public void SetAnimationPosition(string animationName, float animationPosition)
        {
            // Both bounds are inclusive, so 0 and 1 are accepted while 1.01 throws.
            if (animationPosition < 0 || animationPosition > 1)
                throw new ArgumentOutOfRangeException(nameof(animationPosition), animationPosition,
                    "AnimationPosition should be between 0 and 1.");

            animated.SetAnimationPosition(animationName, animationPosition);
        }

        public void Stop()
        {
            animated.Stop();
        }

        public override string ToString()
        {
            return "UnityAnimatedView{name=" + name + "}";
        }

        protected override void ActiveDidChange()
        {
            if (isSelfActive)
            {
                var animator = this.animator;
                if (animator != null && !animator.isStarted)
                    animator.Start();
            }
        }

        protected override void DoManagedDispose()
        {
            // The wrapper built over the animator is released first, then the animator itself, and
            // the base view last.
            _animated?.Dispose();
            _animated = null;

            _unityAnimator?.Dispose();
            _unityAnimator = null;

            base.DoManagedDispose();
        }
    }
}
