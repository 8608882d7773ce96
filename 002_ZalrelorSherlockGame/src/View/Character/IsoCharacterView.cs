/*
 * Base for persistent iso character views that drive an animator through boolean loop parameters
 * named by animation uid. Three slots hold the active uid for walking, talking and a general
 * animation. Starting a slot sets the new uid's flag and clears the slot's previous one. Ending
 * walk or talk clears that flag unless the general slot uses the same uid. The animator comes
 * lazily from the subclass's GetAnimator and is cached. Playback calls go through an
 * AnimatedWithAnimator wrapper that exists only once the animator has started. A general animation
 * other than "Idle" is saved and restored, and restoring resets all slots before reapplying it.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Character
{
    public abstract class IsoCharacterView<TSaveData> : PersistentIsoView<TSaveData>,
                                                        IIsoCharacterView
        where TSaveData : IsoCharacterViewSaveData, new()
    {
        [SerializeField]
        private float _speedMove = 5;
        
        [SerializeField]
        private float _speedRotation = 5;

        /// <summary>Cached animator.</summary>
        [CanBeNull]
        private IAnimator _animator;

        /// <summary>
        /// Wrapper created by the animated property only after the animator has started; once
        /// created it is kept until disposal.
        /// </summary>
        [CanBeNull]
        private AnimatedWithAnimator _animated;

        /// <summary>Result animation value</summary>
        private string _walkAnimationUid;
        
        /// <summary>Result animation value</summary>
        private string _talkAnimationUid;
        
        /// <summary>Result animation value</summary>
        private string _animationUid;

        /// <summary>
        /// Метод получения компонента с анимацией.
        /// </summary>
        /// <returns>Lazy load animator.</returns>
        [CanBeNull]
        protected abstract IAnimator GetAnimator();

        public float speedMove
        {
            get => _speedMove;
            set => _speedMove = value;
        }

        public float speedRotation
        {
            get => _speedRotation;
            set => _speedRotation = value;
        }

        /// <inheritdoc />
        [CanBeNull]
        public string currentAnimationName => animated?.currentAnimationName;

        /// <inheritdoc />
        public bool isTalking => _talkAnimationUid != null;

        /// <inheritdoc />
        public override bool isChanged => base.isChanged
                                          || _savedData.animation != (hasCustomLoopAnimation
                                                                          ? _animationUid
                                                                          : null);

        /// <summary>
        /// Started animator. Null if animator not started.
        /// </summary>
        [CanBeNull]
        public IAnimator startedAnimator
        {
            // Stays null until the animator's Start has been called, which ActiveDidChange does
            // when the view becomes self-active.
            get
            {
                var a = animator;

                return a == null || !a.isStarted ? null : a;
            }
        }

        /// <summary>Lazy load animator.</summary>
        [CanBeNull]
        public IAnimator animator
        {
            // A null result from GetAnimator is not cached, so later accesses try again.
            get
            {
                if (_animator == null)
                    _animator = GetAnimator();
                
                return _animator;
            }
        }

        /// <summary>
        /// "Idle" counts as the default and is neither saved nor cleared by AnimationReset's custom
        /// branch. Example: "Sit" gives true and is saved; "Idle" or null gives false and isChanged
        /// expects the saved animation to be null.
        /// </summary>
        protected bool hasCustomLoopAnimation => _animationUid != null && _animationUid != "Idle";

        /// <summary>
        /// Lazy load animated with animator.
        /// </summary>
        [CanBeNull]
        private AnimatedWithAnimator animated
        {
            // While the animator is not started, every access logs an error and returns null, so
            // creation is retried on the next access.
            get
            {
                if (_animated == null)
                {
                    var currentAnimator = startedAnimator;
                    if (currentAnimator != null)
                    {
                        _animated = new AnimatedWithAnimator(currentAnimator);
                    }
                    else
                    {
                        ULog.Error(this + " animator is not set (_animator = " + _animator + ", isStarted=" + (_animator?.isStarted ?? false) + ")");
                    }
                }

                return _animated;
            }
        }

        /// <inheritdoc />
        public float GetAnimationDurationSeconds(string animationName)
        {
            // Unlike SetAnimationPosition and Stop, this throws instead of doing nothing when no
            // started animator is available.
            return RequireAnimated().GetAnimationDurationSeconds(animationName);
        }

        /// <inheritdoc />
        public void MoveStart(IEntityAnimation walkAnimation = null, float speedMultiply = 1.0f)
        {
            // The speed parameter is set before the walk flag is raised; both steps are skipped
            // silently when the animator has not started.
            startedAnimator?.SetFloat("WalkSpeedMultiplier", speedMultiply);
            SetupAndStartLoopAnimation(walkAnimation, "Walk", ref _walkAnimationUid);
        }

        /// <inheritdoc />
        public void MoveEnd()
        {
            if (_walkAnimationUid != null)
            {
                // Example: if the general slot also runs "Walk", ending the walk leaves that flag
                // on so the general animation keeps playing.
                if (_walkAnimationUid != _animationUid)
                    startedAnimator?.SetBool(_walkAnimationUid, false);

                _walkAnimationUid = null;
            }
        }

        /// <inheritdoc />
        public void TalkStart(IEntityAnimation talkAnimation = null)
        {
            SetupAndStartLoopAnimation(talkAnimation, "Talk", ref _talkAnimationUid);
        }

        /// <inheritdoc />
        public void TalkEnd()
        {
            if (_talkAnimationUid != null)
            {
                if (_talkAnimationUid != _animationUid)
                    startedAnimator?.SetBool(_talkAnimationUid, false);

                _talkAnimationUid = null;
            }
        }

        /// <inheritdoc />
        public void AnimationStart(IEntityAnimation entityAnimation = null)
        {
            // The default uid is null here, so an animation without a uid leaves the slot empty
            // and only clears the previous flag.
            SetupAndStartLoopAnimation(entityAnimation, null, ref _animationUid);
        }

        /// <inheritdoc />
        public void AnimationReset()
        {
            // Flags are cleared only through a started animator; without one, only the reset hook
            // runs and the slot uids keep their values.
            var currentAnimator = startedAnimator;
            
            if (currentAnimator != null)
            {
                if (_walkAnimationUid != null)
                {
                    currentAnimator.SetBool(_walkAnimationUid, false);
                    _walkAnimationUid = null;
                }

                if (_talkAnimationUid != null)
                {
                    currentAnimator.SetBool(_talkAnimationUid, false);
                    _talkAnimationUid = null;
                }

                if (hasCustomLoopAnimation)
                {
                    currentAnimator.SetBool(_animationUid, false);
                    _animationUid = null;
                }
                
                AnimationDidReset();
                // After the flags are cleared, this empties the general slot and clears its
                // previous flag, which is how a remaining "Idle" gets switched off.
                AnimationStart(null);
            }
            else
            {
                AnimationDidReset();
            }
        }

        /// <inheritdoc />
        public void Play(string animationName,
                         DidComplete onPlayDidComplete,
                         float speedMultiply = 1.0f,
                         bool ignoreMixing = false,
                         float animationPosition = -1f)
        {
            RequireAnimated().Play(animationName, onPlayDidComplete, speedMultiply, ignoreMixing, animationPosition);
        }

        /// <inheritdoc />
        public void Play(string animationName,
                         bool loop = false,
                         float speedMultiply = 1.0f,
                         bool ignoreMixing = false,
                         float animationPosition = -1f)
        {
            throw new NotImplementedException("Пока не реализовываем, но в скором времени уже потребуется.");
        }

        /// <inheritdoc />
        public void SetAnimationPosition(string animationName, float animationPosition)
        {
            // Both ends are inclusive, so 0 and 1 are valid while values like -1 throw.
            if (animationPosition < 0 || animationPosition > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(animationPosition), animationPosition, "AnimationPosition should be between 0 and 1.");
            }

            // Goes through animated rather than RequireAnimated, so with no started animator it
            // only logs and does nothing.
            animated?.SetAnimationPosition(animationName, animationPosition);
        }

        /// <inheritdoc />
        public void Stop()
        {
            animated?.Stop();
        }

        /// <summary>
        /// The new flag is raised before the old one is lowered, and a repeated uid is never
        /// switched off. Example: moving from "Walk" to "Run" sets "Run" true, then "Walk" false.
        /// </summary>
        protected void SetupAndStartLoopAnimation([CanBeNull] IEntityAnimation entityAnimation, [CanBeNull] string defaultAnimationUid, ref string uidField)
        {
            var animationUid = SetupAnimation(entityAnimation, defaultAnimationUid);
            var prevField    = uidField;
            uidField = animationUid;

            if (!string.IsNullOrEmpty(animationUid))
            {
                // Это на случай, если один из параметров не определён. Разумеется если вообще никаких параметров не определено,
                // то и анимация запускаться не должна
                StartLoopAnimation(animationUid);
            }

            if (!string.IsNullOrEmpty(prevField) && prevField != animationUid)
            {
                startedAnimator?.SetBool(prevField, false);
            }
        }

        /// <summary>
        /// Setups animation parameters.
        /// </summary>
        /// <param name="entityAnimation">Data for setup</param>
        /// <param name="defaultAnimationUid">Default uid</param>
        /// <returns>Result animation uid.</returns>
        [CanBeNull]
        protected virtual string SetupAnimation([CanBeNull] IEntityAnimation entityAnimation,
                                                [CanBeNull] string           defaultAnimationUid)
        {
            // The entity's uid wins whenever it is non-null; an empty uid is kept and later
            // skipped by the caller's IsNullOrEmpty check.
            var resultUid = entityAnimation?.uid;
            if (resultUid == null)
            {
                resultUid = defaultAnimationUid;
            }

            return resultUid;
        }

        protected void StartLoopAnimation(string uid)
        {
            // Ignored silently while the animator has not started.
            startedAnimator?.SetBool(uid, true);
        }

        protected virtual void AnimationDidReset()
        {
        }

        /// <summary>
        /// Only starts the animator on activation; becoming inactive does not stop it.
        /// </summary>
        protected override void ActiveDidChange()
        {
            if (isSelfActive)
            {
                var currentAnimator = animator;
                if (currentAnimator != null)
                {
                    if (!currentAnimator.isStarted)
                    {
                        currentAnimator.Start();
                    }
                }
            }
        }

        /// <inheritdoc />
        protected override TSaveData SetupData(TSaveData data)
        {
            // Without a custom animation the field is left as it came in.
            if (hasCustomLoopAnimation)
                data.animation = _animationUid;

            return base.SetupData(data);
        }
        
        /// <inheritdoc />
        protected override void RestoreFromData(TSaveData data)
        {
            // Base state first, then AnimationReset clears every slot and runs the reset hook,
            // then the saved general animation is reapplied.
            base.RestoreFromData(data);
            AnimationReset();
            RestoreAnimation(data);
        }

        protected virtual void RestoreAnimation(TSaveData data)
        {
            // The saved uid is applied directly, bypassing SetupAnimation and slot clearing;
            // subclasses restore their own extra state in their overrides.
            if (data.animation != null)
            {
                _animationUid = data.animation;
                StartLoopAnimation(_animationUid);
            }
        }

        protected override void DoManagedDispose()
        {
            // The base is disposed first, then the cached animator, slot uids and wrapper are
            // released.
            base.DoManagedDispose();
            
            _animator = null;

            _talkAnimationUid = null;
            _walkAnimationUid = null;
            _animationUid     = null;

            _animated?.Dispose();
            _animated = null;
        }

        /// <summary>
        /// CallerMemberName puts the calling method's name at the start of the exception message.
        /// </summary>
        [NotNull]
        private AnimatedWithAnimator RequireAnimated([System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        {
            var result = animated;
            if (result == null)
            {
                throw new InvalidOperationException(caller + " - Animator is not set or started (_animator=" + _animator + ")");
            }

            return result;
        }
    }
}
