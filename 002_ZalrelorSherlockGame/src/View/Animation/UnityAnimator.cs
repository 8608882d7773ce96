/*
 * Animator driven by a Unity Animator component: it fires triggers, sets bool and float
 * parameters, jumps to states at a normalized position and reports when a triggered clip finishes.
 * DoStart caches the Animator and adds an end-of-clip event to each non-looping clip that calls
 * CompleteAnimation. That handler matches the finished clip's name against the current trigger and
 * reports completion. Setting another trigger, or calling StopTrigger, reports the current one as
 * interrupted. Clip names are matched to triggers case-insensitively after cutting everything from
 * the first underscore, so clip "Walk_left" belongs to trigger "walk".
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Аниматор на основе Unity <see cref="Animator"/>.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class UnityAnimator : AnimatorBase, IUnityAnimator  
    {
        private const string SUFFIX_SEPARATOR = "_";
        /// <summary>
        /// Hash of the "Stop" trigger, computed once; that trigger is excluded when looking for the
        /// single trigger.
        /// </summary>
        private static readonly int _stop = Animator.StringToHash("Stop");
        
        /// <summary>
        /// Аниматор.
        /// </summary>
        [CanBeNull]
        private Animator _animator;
        /// <summary>
        /// Trigger fired last and not yet completed; compared with finished clips in
        /// CompleteAnimation.
        /// </summary>
        private string _currentTrigger;

        public override float GetAnimationDurationSeconds(string animationName)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                throw new ArgumentNullException(nameof(animationName));
            }

            // -1 marks "no clip found"; if several clips match, the last one's length wins.
            float duration = -1f;
            if (_animator != null)
            {
                var clips = _animator.runtimeAnimatorController.animationClips;
                for (int i = 0, l = clips.Length; i < l; i++)
                {
                    var clip = clips[i];
                    if (CheckIfAnimationNamesEqual(clip.name, animationName))
                    {
                        duration = clip.length;
                    }
                }
            }

            // Also throws when no Animator is cached, since the duration then stays -1.
            if (Math.Abs(duration - -1f) < 0.0001f)
            {
                throw new InvalidOperationException("Unable to retrieve animation duration");
            }
            return duration;
        }
        
        public override bool GetBool(string paramName)
        {
            // Readers return defaults (false, 0) without an Animator, while setters throw through
            // RequireAnimator.
            return _animator != null
                ? _animator.GetBool(paramName)
                : false;
        }

        public override void SetBool(string paramName, bool value)
        {
            RequireAnimator().SetBool(paramName, value);
        }

        public override void SetTrigger(string triggerName, float animationPosition = -1f)
        {
            // Any negative position means "do not seek"; only values above 1 are rejected.
            if (animationPosition > 1f)
            {
                throw new ArgumentOutOfRangeException(nameof(animationPosition),
                    animationPosition, "Animation position should be less than or equal 1");
            }

            var animator = RequireAnimator();
            
            if (triggerName == null)
            {
                // A null name picks the only trigger other than "Stop"; zero or several candidates
                // yield null and an exception.
                triggerName = GetTriggerName(animator);
                if (triggerName == null)
                {
                    throw new InvalidOperationException(
                        "You can pass null only if animations has 1 item. More then 1 item has been found.");
                }
            }
            else if (!HasTrigger(triggerName, animator))
            {
                throw new ArgumentException("Requested trigger <" + triggerName + "> hasn't been found!",
                    nameof(triggerName));
            }

            // The previous pending trigger is reset so it cannot fire later, and its listeners are
            // told it was interrupted.
            if (_currentTrigger != null)
            {
                animator.ResetTrigger(_currentTrigger);
                TriggerInterrupted(_currentTrigger, "SetTrigger");
            }

            _currentTrigger = triggerName;

            animator.SetTrigger(triggerName);

            // PlayToPosition first runs a zero-length update so the trigger takes effect, then
            // seeks on layer 0.
            if (animationPosition >= 0f)
            {
                PlayToPosition(animationPosition, 0);
            }
        }

        public override void StopTrigger()
        {
            if (_currentTrigger != null)
            {
                // _currentTrigger is not cleared here; it remains until a matching clip completes
                // or another trigger replaces it.
                RequireAnimator().SetTrigger(_stop);
                TriggerInterrupted(_currentTrigger, "StopTrigger");
            }
        }
        
        public override void SetFloat(string paramName, float value)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullOrEmptyException(nameof(paramName), paramName);
            }
            
            RequireAnimator().SetFloat(paramName, value);
        }
        
        public override float GetFloat(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullOrEmptyException(nameof(paramName), paramName);
            }
            
            return _animator != null
                ? _animator.GetFloat(paramName)
                : 0f;
        }

        public override void SetAnimationState(string stateName, float animationPosition)
        {
            if (animationPosition < 0f || animationPosition > 1f)
            {
                throw new ArgumentOutOfRangeException(nameof(animationPosition), animationPosition,
                    "AnimationPosition should be between 0 and 1.");
            }

            if (stateName == null)
            {
                throw new ArgumentNullException(nameof(stateName));
            }
            
            // Unlike the other setters, a missing Animator makes this a silent no-op.
            var animator = _animator;

            if (animator == null)
            {
                return;
            }

            const int layer = 0;
            // Restarts the state from its beginning on layer 0 before seeking to the requested
            // position.
            animator.Play(stateName, layer, 0f);

            PlayToPosition(animationPosition, layer);
        }

        public override string ToString()
        {
            return "UnityAnimator{name=" + name + ", isStarted=" + isStarted +
                   "}";
        }

        protected override void DoStart()
        {
            var animator = GetComponent<Animator>();
            _animator = animator;
            // The method name is used as the animation event function, so CompleteAnimation must
            // keep this name.
            AddEvents(animator, nameof(CompleteAnimation));
        }

        protected override void DoManagedDispose()
        {
            _animator = null;
            _currentTrigger = null;
        }

        private void PlayToPosition(float position, int layer)
        {
            var animator = _animator;
            if (animator != null)
            {
                // A zero-length update applies pending triggers or Play calls, so the current
                // state info read below is up to date.
                animator.Update(0.0f); // update animator state
                if (position > 0.0f)
                {
                    var state = animator.GetCurrentAnimatorStateInfo(layer);

                    float p = 0f;
                    // Target time in seconds; for example, a 2 s state at position 0.5 gives 1 s.
                    float pos = state.length * position;
                    // Without a positive Application.targetFrameRate the animator is advanced in a
                    // single step.
                    if (Application.targetFrameRate <= 0)
                    {
                        animator.Update(pos);
                        return;
                    }
                    // Advances in fixed steps of one target frame, e.g. 1/30 s at 30 fps, until
                    // the accumulated time reaches the target, then applies one last update of pos
                    // - p + fdt.
                    float fdt = 1.0f / Application.targetFrameRate;
                    while (p < pos)
                    {
                        p += fdt;
                        animator.Update(fdt);
                    }

                    animator.Update(pos - p + fdt);
                }
            }
        }

        private bool HasTrigger(string paramName, [NotNull]Animator animator)
        {
            var parameters = animator.parameters;
            // Only a parameter of type Trigger with exactly this name counts; bools or floats with
            // the same name do not.
            for (int i = 0, l = parameters?.Length ?? 0; i < l; i++)
            {
                AnimatorControllerParameter param = parameters[i];
                if (param != null && param.name == paramName && param.type == AnimatorControllerParameterType.Trigger)
                {
                    return true;
                }
            }

            return false;
        }

        [CanBeNull]
        private string GetTriggerName([NotNull]Animator animator)
        {
            string res = null;

            var parameters = animator.parameters;
            for (int i = 0, l = parameters?.Length ?? 0; i < l; i++)
            {
                AnimatorControllerParameter param = parameters[i];
                if (param != null && param.type == AnimatorControllerParameterType.Trigger)
                {
                    var f = param.name;
                    // The reserved "Stop" trigger is never a candidate.
                    if (f == "Stop")
                    {
                        continue;
                    }

                    // A second candidate makes the choice ambiguous, so null is returned at once.
                    if (res != null)
                    {
                        return null;
                    }
                    else
                    {
                        res = f;
                    }
                }
            }

            return res;
        }
        
        private void AddEvents([NotNull]Animator animator, [NotNull]string completeHandler)
        {
            if (animator.runtimeAnimatorController != null)
            {
                var allClips = animator.runtimeAnimatorController.animationClips;

                if (allClips != null)
                {
                    var uniqueClips = new HashSet<AnimationClip>();
                    for (int i = 0, l = allClips.Length; i < l; i++)
                    {
                        AnimationClip clip = allClips[i];
                        // Looping clips get no end event. A clip listed under several states gets
                        // only one event, so its completion is not reported twice per playthrough.
                        if (clip != null && !clip.isLooping && !uniqueClips.Contains(clip))
                        {
                            // The event fires at the clip's final time and invokes the named
                            // handler method by name.
                            var evt = new AnimationEvent
                            {
                                time = clip.length,
                                functionName = completeHandler
                            };
                            
                            clip.AddEvent(evt);
                            uniqueClips.Add(clip);
                        }
                    }
                }
            }
        }
        
        private void CompleteAnimation(AnimationEvent evt)
        {
            var clip = evt?.animatorClipInfo.clip;
            var trigger = _currentTrigger;
            if (clip != null && trigger != null)
            {
                var animationName = clip.name;

                // Only the clip of the current trigger completes it; other clips that end, for
                // example during a transition, are ignored.
                if (CheckIfAnimationNamesEqual(animationName, trigger))
                {
                    _currentTrigger = null;
                    TriggerCompleted(trigger);
                }
            }
        }

        private bool CheckIfAnimationNamesEqual(string animationName, string animationClipName)
        {
            // Only the first argument loses its suffix: "Idle_up" compared with "IDLE" is equal,
            // but "Idle" compared with "Idle_up" is not.
            int separatorPosition = animationName.IndexOf(SUFFIX_SEPARATOR, StringComparison.Ordinal);
            if (separatorPosition != -1)
            {
                animationName = animationName.Substring(0, separatorPosition);
            }

            return string.Equals(animationName, animationClipName, StringComparison.OrdinalIgnoreCase);
        }

        [NotNull]
        private Animator RequireAnimator()
        {
            if (_animator == null)
            {
                throw new InvalidOperationException("Animator is not set");
            }

            return _animator;
        }
        
        /// <summary>
        /// Calls to this method are compiled only when DEBUG is defined; the body is empty.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void Trace(string message)
        {
        }
    }
}
