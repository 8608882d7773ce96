/*
 * Drives a Spine skeleton like a state machine. Boolean parameters pick looping base animations,
 * triggers play one-shot animations over them, and float parameters adjust playback speed. Every
 * play request goes through an ISpineDirector that DoStart creates from the skeleton provider, so
 * SetBool, SetTrigger and StopTrigger throw until the component has started. Bool parameters form
 * a stack whose last entry is the loop being shown, with Idle used when the stack is empty.
 * SetBool, SetTrigger, StopTrigger and the trigger completion callback share _activeTrigger and
 * _isTriggerInterrupting to decide whether a trigger's end counts as completed or interrupted.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <inheritdoc cref="ISpineAnimator"/>
    [ExecuteInEditMode]
    [RequireComponent(typeof(SpineSkeletonProvider))]
    public class SpineAnimator : AnimatorBase, ISpineAnimator
    {
        [SerializeField]
        private SpineSkeletonProviderField _spineSkeletonProvider;

        // Boolean params are bind as some node, params which present as nodes are visible.
        private IList<string> _boolParams = new List<string>();
        /// <summary>
        /// Float parameters by name. GetFloat returns 0 for names never set, and DoStart sets
        /// WalkSpeedMultiplier to 1.
        /// </summary>
        private Dictionary<string, float> _floatParams = new Dictionary<string, float>();

        [CanBeNull, DisposeMode(DisposeModeType.Required)]
        private ISpineDirector _spineDirector;

        /// <summary>
        /// Stored here so that a director created later in DoStart starts with a variant assigned
        /// before start.
        /// </summary>
        private string _skeletonVariant;

        /// <summary>
        /// Name of the trigger animation now playing. It is null or empty while a bool-driven loop
        /// is shown.
        /// </summary>
        private string _activeTrigger;
        /// <summary>
        /// Set when the active trigger's animation is cut off before it ends, so that the next
        /// completion callback is handled as an interruption rather than a normal finish.
        /// </summary>
        private bool _isTriggerInterrupting;

        /// <inheritdoc/>
        public ISpineSkeletonProvider skeletonProvider => AutoSetField(InitField(ref _spineSkeletonProvider));

        /// <inheritdoc/>
        public string skeletonVariant
        {
            get { return _skeletonVariant; }
            set
            {
                if (_skeletonVariant != value)
                {
                    _skeletonVariant = value;
                    // Before DoStart there is no director, so the value is only stored and then
                    // applied when the director is created.
                    if (_spineDirector != null)
                    {
                        _spineDirector.currentSkeletonVariant = value;
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override bool GetBool(string paramName)
        {
            // True only while the parameter is in the stack of active bool parameters.
            return _boolParams.Contains(paramName);
        }

        /// <inheritdoc/>
        public override float GetAnimationDurationSeconds(string animationName)
        {
            var spineDirector = _spineDirector;
            if (spineDirector == null)
                throw new InvalidOperationException("Unable to retrieve animation duration -" + " Spine Director is not set");
            // The duration is looked up for the current iso direction and skeleton variant.
            return spineDirector.GetAnimationDuration(animationName, isoDirection, _skeletonVariant);
        }

        /// <inheritdoc/>
        public override void SetBool(string paramName, bool value)
        {
            // Count - bool parameters are binded as mixer with blending,
            // so 2+ values mean that we move by animations with blendings.
            var paramsCount = _boolParams.Count;
            var isActive = _boolParams.Contains(paramName);
            var lastActive = paramsCount > 0 ? _boolParams[paramsCount - 1] : null;

            // If param state is changing or state is same but last active parameter had been changed
            // (it means that requested state change had been handled by other event after).
            // For example, in one frame was changed IsWalking (false) -> IsWalking (true) ->
            // IsWalking (false), so lastActive = IsWalking, isCurrentActive = true
            // and value = false => we want to run Idle animation.
            if (isActive != value || (value && lastActive != paramName))
            {
                var director = this.RequireDirector();

                if (isActive)
                {
                    _boolParams.Remove(paramName);
                }

                // Only changes to the top of the stack alter what plays: setting a parameter that
                // is not already last, or clearing the one that is last. Clearing a parameter
                // lower in the stack only removes it from the stack.
                if ((value && lastActive != paramName) || (!value && lastActive == paramName))
                {
                    // While a trigger is active, clearing a bool only updates the stack. The
                    // trigger keeps playing, and the base loop is restored when it completes.
                    // Setting a bool to true cuts the trigger off.
                    if (value || string.IsNullOrEmpty(_activeTrigger))
                    {
                        var newActive = string.Empty;
                        if (value)
                        {
                            newActive = paramName;
                            _boolParams.Add(paramName);
                        }
                        else if (_boolParams.Count > 0)
                        {
                            // Example: with stack [Walk, Run], clearing Run leaves [Walk], so Walk
                            // plays again.
                            newActive = _boolParams[_boolParams.Count - 1];
                        }

                        // The replaced trigger is cleared and reported here, as StopTrigger does.
                        var interruptedTrigger = _activeTrigger;
                        if (!string.IsNullOrEmpty(_activeTrigger))
                        {
                            _activeTrigger = null;
                            _isTriggerInterrupting = true;
                        }

                        // An empty stack falls back to Idle. If Idle is missing for this direction
                        // or fails to play, the director is stopped instead.
                        if (string.IsNullOrEmpty(newActive))
                        {
                            if (!this.SetDefaultAnimation())
                            {
                                try
                                {
                                    director.Stop(0);
                                }
                                catch (Exception ex)
                                {
                                    ULog.Error(
                                        this
                                        + ": Exception on stop animation exception\n"
                                        + ex);
                                }
                            }
                        }
                        else
                        {
                            this.Play(newActive);
                        }

                        // The interruption is reported only after the new base animation has been
                        // started.
                        if (!string.IsNullOrEmpty(interruptedTrigger))
                        {
                            this.TriggerInterrupted(interruptedTrigger);
                        }
                    }
                }
            }
        }

        /// <inheritdoc/>
        /// <exception cref="ArgumentException">
        /// Requested trigger hasn't been found for current direction.
        /// </exception>
        public override void SetTrigger(string triggerName, float animationPosition = -1)
        {
            var director = this.RequireDirector();

            if (triggerName == null)
            {
                // A null name means the director's single animation, converted to a state name.
                triggerName = IsoViewStateNameGenerator.GetStateName(director.GetSingleAnimation());
            }

            if (!director.HasAnimation(triggerName, isoDirection))
            {
                throw new ArgumentException(
                    "Requested trigger <" + triggerName
                    + "> hasn't been found for current direction <" + isoDirection
                    + "> (skeletonVariant=" + _skeletonVariant + ")!", nameof(triggerName));
            }

            // Only values above 1 are rejected. Negative values, such as the default -1, are
            // passed through to the director.
            if (animationPosition > 1)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(animationPosition), animationPosition,
                        "Animation position should be less than or equal 1");
            }

            // A running trigger is being replaced, so its pending completion callback must be read
            // as an interruption.
            if (!string.IsNullOrEmpty(_activeTrigger))
            {
                _isTriggerInterrupting = true;
            }

            _activeTrigger = triggerName;

            // Plays once without looping from the given position, and routes the end to
            // OnTriggerAnimationCompleted.
            if (!this.Play(triggerName, animationPosition, this.OnTriggerAnimationCompleted))
            {
                this.TriggerPlayFailed(triggerName);
            }
        }

        /// <inheritdoc/>
        public override void StopTrigger()
        {
            if (_activeTrigger == null)
            {
                // SpineAnimator doesn't have any trigger.
                return;
            }

            // As we do thtought SetAnimation - the old animation will be interrupted and
            // interruption handler will be called instead end one.
            var activeTrigger = _activeTrigger;
            // The trigger is cleared and the flag is set before the base loop replays. This way,
            // the completion handler fired for the cut-off trigger finds no active trigger and
            // does not report it a second time.
            _activeTrigger = null;
            _isTriggerInterrupting = true;
            this.UpdateCurrentAnimation();

            this.TriggerInterrupted(activeTrigger);
        }

        /// <inheritdoc/>
        public override void SetFloat(string paramName, float value)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullOrEmptyException(
                    nameof(paramName), paramName);
            }

            _floatParams[paramName] = value;
        }

        /// <inheritdoc/>
        public override float GetFloat(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullOrEmptyException(
                    nameof(paramName), paramName);
            }

            if (!_floatParams.ContainsKey(paramName))
            {
                return 0;
            }

            return _floatParams[paramName];
        }

        /// <inheritdoc/>
        public override void SetAnimationState(string stateName, float animationPosition)
        {
            if (animationPosition < 0 || animationPosition > 1)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(animationPosition), animationPosition,
                        "AnimationPosition should be between 0 and 1.");
            }

            if (stateName == null)
            {
                throw new ArgumentNullException(nameof(stateName));
            }

            // Does nothing before DoStart creates the director. The position is a normalized value
            // from 0 to 1.
            _spineDirector?.SetAnimationPosition(stateName, isoDirection, false, skeletonVariant, animationPosition);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return $"SpineAnimator{{name={name}, isStarted={isStarted}}}";
        }

        #region AnimatorBase

        /// <inheritdoc/>
        protected override void DoStart()
        {
            // A director is created only when none exists, seeded with any variant stored before
            // start.
            if (_spineDirector == null)
                this._spineDirector = new SpineDirector(this.skeletonProvider)
                {
                    currentSkeletonVariant = _skeletonVariant
                };

            // Float defaults are set before the first play so that GetSpeed can read them.
            this.SetDefaultFloatParams();
            this.SetDefaultAnimation();
        }

        /// <inheritdoc/>
        protected override void IsoDirectionDidChange()
        {
            base.IsoDirectionDidChange();

            // A running trigger is left alone. The loop for the new direction plays when the
            // trigger ends.
            if (isStarted && string.IsNullOrEmpty(_activeTrigger))
            {
                this.UpdateCurrentAnimation();
            }
        }

        /// <inheritdoc/>
        protected override void DoManagedDispose()
        {
            _spineSkeletonProvider?.Dispose();
            _spineSkeletonProvider = null;

            _spineDirector?.Dispose();
            _spineDirector = null;

            // After dispose the parameter collections are null, so parameter methods cannot be
            // used on a disposed animator.
            _boolParams = null;
            _floatParams = null;
            _activeTrigger = null;
            _isTriggerInterrupting = false;
        }

        #endregion

        /// <summary>
        /// Returns the top of the bool stack, or Idle when no bool parameter is set.
        /// </summary>
        private string GetCurrentAnimation()
        {
            var boolParamsCount = _boolParams.Count;
            if (boolParamsCount <= 0)
                return "Idle";
            else
                return _boolParams[boolParamsCount - 1];
        }

        private void SetDefaultFloatParams()
        {
            // Default value.
            _floatParams["WalkSpeedMultiplier"] = 1f;
        }

        /// <returns>Is default animation existed</returns>
        private bool SetDefaultAnimation()
        {
            var defaultAnimation = "Idle";
            var director = this.RequireDirector();
            return director.HasAnimation(defaultAnimation, isoDirection)
                && Play(defaultAnimation);
        }

        /// <summary>
        /// Looping play used for base animations. loop is also passed as the director's
        /// forceRestart flag. Director errors are logged and returned as false rather than thrown.
        /// </summary>
        private bool Play(string animationName, bool loop = true)
        {
            var director = this.RequireDirector();
            var direction = isoDirection;
            var speed = this.GetSpeed(animationName);

            try
            {
                if (director.HasAnimation(animationName, direction))
                {
                    var forceRestart = loop;
                    director.Play(animationName, direction, loop, speed, forceRestart);
                    return true;
                }

                ULog.Error(
                    this
                    + ": Animation with name <" + animationName + ">"
                    + " and direction <" + direction + ">"
                    + " not found [variant=" + director.currentSkeletonVariant + "].");

                return false;
            }
            catch (Exception ex)
            {
                ULog.Error(
                    this
                    + ": Exception on play animation <" + animationName + ">"
                    + " and direction <" + direction + ">: " + ex);

                return false;
            }
        }

        /// <summary>
        /// One-shot play used by triggers. It is not forced to restart, starts at the given
        /// position, and calls onComplete at its end. A missing animation returns false without
        /// logging.
        /// </summary>
        private bool Play(string animationName,
            float position, Zalrelor.UnityCoreLib.Core.Result.DidComplete<string> onComplete)
        {
            var director = this.RequireDirector();
            var direction = isoDirection;
            var speed = this.GetSpeed(animationName);

            if (director.HasAnimation(animationName, direction))
            {
                try
                {
                    director.Play(animationName, direction, onComplete, speed, false, position);
                    return true;
                }
                catch (Exception ex)
                {
                    ULog.Error(
                        this
                        + ": Exception on play animation with handler <" + animationName + ">"
                        + " and direction <" + direction + ">: " + ex);

                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Only Walk is scaled by a float parameter. For example, a WalkSpeedMultiplier of 1.5
        /// plays Walk at 1.5x, while every other animation plays at 1.
        /// </summary>
        private float GetSpeed(string animationName)
        {
            switch (animationName)
            {
                case "Walk":
                    return GetFloat("WalkSpeedMultiplier");
                default:
                    return 1;
            }
        }

        private void UpdateCurrentAnimation()
        {
            this.Play(this.GetCurrentAnimation());
        }

        /// <summary>
        /// Handles the end of a trigger's animation, whether it finished or was cut off.
        /// </summary>
        private void OnTriggerAnimationCompleted(Zalrelor.UnityCoreLib.Core.Result.IResult<string> result)
        {
            // If current animation had been changed it means that SetTrigger() or StopTrigger() had been called.
            // Here we need to handle first change only - that one which stopped animation,
            // other will be handled in StopTrigger().
            if (_isTriggerInterrupting)
            {
                // StopTrigger and SetBool clear the trigger and report it themselves; a trigger
                // replaced by SetTrigger is reported here and the new one stays active.
                _isTriggerInterrupting = false;
                // Reached when SetTrigger replaced this trigger with another one. The old trigger,
                // named in result.data, is reported as interrupted, and the new one stays active.
                if (!string.IsNullOrEmpty(_activeTrigger))
                {
                    TriggerInterrupted(result.data);
                }
            }
            else
            {
                // Normal end: the trigger is cleared, the bool-driven loop resumes, and then
                // completion is reported.
                _activeTrigger = null;
                this.UpdateCurrentAnimation();
                this.TriggerCompleted(result);
            }
        }

        /// <summary>
        /// Every play path uses this, so they all throw before DoStart and after dispose.
        /// </summary>
        [NotNull]
        private ISpineDirector RequireDirector()
        {
            if (_spineDirector == null)
            {
                throw new InvalidOperationException("SpineDirector is not created");
            }

            return _spineDirector;
        }
    }
}
