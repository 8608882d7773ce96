/*
 * Base timer whose subclasses supply DoUpdate, which sets _valueSeconds from the current time and
 * reports completion. Callers start it with Added, call Update with the current time until it
 * returns true, and end it with Removed, which resets the timing state. Update fires the complete
 * callbacks on completion and the second-passed callbacks whenever the value changes. Pause and
 * Resume move the start time forward by the paused span, so time spent paused is not counted.
 * Complete and Cancel ask the time manager to remove the timer, and disposal does the same for a
 * timer that is still ticking.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Timer
{
    public abstract class Timer : Model, ITimer
    {
        /// <summary>
        /// Written by DoUpdate in subclasses; Update compares it with _lastValueSeconds to detect a
        /// change.
        /// </summary>
        protected int _valueSeconds;
        /// <summary>
        /// True between Added and Reset; Pause, Update, Removed, Complete and Cancel all throw when
        /// it is false.
        /// </summary>
        protected bool _ticking;
        /// <summary>
        /// Start time in milliseconds as given to Added, moved forward on each Resume.
        /// </summary>
        protected long _added;
        /// <summary>
        /// Time at which Pause was called; it is 0 when the timer is not paused.
        /// </summary>
        protected long _paused;

        /// <summary>
        /// True only while Update runs its callbacks after a completing DoUpdate. Complete or
        /// Cancel called from those callbacks then neither removes the timer nor fires the complete
        /// callbacks a second time.
        /// </summary>
        private bool _completedAndUpdate;
        private bool _isPaused;

        [DisposeMode(DisposeModeType.Required)]
        private InvocationList<Action<ITimer>> _onCompleteCallbackList;
        /// <summary>
        /// Both callback lists are created lazily on the first add, so either may be null.
        /// </summary>
        private InvocationList<Action<ITimer>> _onSecondPassedCallbackList;

        private ITimeManager _timeManager;

        /// <summary>
        /// Starts at 0, so the first update that produces a nonzero value fires the second-passed
        /// callbacks.
        /// </summary>
        private int _lastValueSeconds;

        #region Properties

        public bool isPaused => _isPaused;

        public bool isRunning => _ticking;

        public int valueSeconds => _valueSeconds;

        private string _name;
        [CanBeNull]
        public string name => _name;

        #endregion Properties

        #region Constructors

        protected Timer([NotNull]ITimeManager timeManager, [CanBeNull]string name)
        {
            if (timeManager == null)
            {
                throw new ArgumentNullException(nameof(timeManager));
            }

            _timeManager = timeManager;
            _name = name;
        }

        #endregion Constructors

        /// <summary>
        /// Allowed only on a timer that is ticking and not already paused; it records when the
        /// pause began.
        /// </summary>
        public void Pause()
        {
            if (!_ticking)
            {
                throw new InvalidOperationException("Attempt to pause a timer, that is not running!");
            }

            if (_isPaused)
            {
                throw new InvalidOperationException("Attempt to pause a timer, that has been paused already!");
            }

            _isPaused = true;
            _paused = _timeManager.currentTimeMilliseconds;
        }

        public void Resume()
        {
            if (!_isPaused)
            {
                throw new InvalidOperationException("Attempt to resume a timer, that hasn't been paused yet!");
            }

            _isPaused = false;
            // Example: added at 1000, paused at 5000, resumed at 8000; _added becomes 4000, so at
            // 9000 the elapsed time reads 5000 ms and the 3000 ms pause is excluded.
            _added += _timeManager.currentTimeMilliseconds - _paused;
            _paused = 0;
        }

        /// <summary>
        /// Throws if the timer is already ticking, so a timer cannot be added twice without a
        /// Removed in between.
        /// </summary>
        public void Added(long currentUnixTimeMilliseconds)
        {
            if (_ticking)
            {
                throw new InvalidOperationException("Attempt to add timer " + this + " again!");
            }

            _ticking = true;
            _added = currentUnixTimeMilliseconds;
        }

        /// <summary>
        /// Обновить таймер.
        /// </summary>
        /// <param name="currentUnixTimeMilliseconds"></param>
        /// <returns>True - if timer is completed. Timer is not required update anymore after this.</returns>
        public bool Update(long currentUnixTimeMilliseconds)
        {
            // Calling Update before Added is an error. A paused timer returns false and is not
            // advanced, so it never completes while paused.
            if (!_ticking)
            {
                throw new InvalidOperationException("Attempt to update not started timer " + this + "!");
            }

            if (_isPaused)
            {
                return false;
            }

            var result = DoUpdate(currentUnixTimeMilliseconds);

            // The flag is set before the callbacks run and cleared after them, so it covers every
            // callback fired during this call.
            _completedAndUpdate = result;
            if (result)
            {
                // Complete callbacks fire before the second-passed callbacks, so on the final tick
                // both groups see the updated value.
                _onCompleteCallbackList?.Invoke(InvokeCallback);
            }

            // Any change in value fires the second-passed callbacks once, even when several
            // seconds were skipped between updates.
            if(_lastValueSeconds != _valueSeconds)
            {
                _onSecondPassedCallbackList?.Invoke(InvokeCallback);
                _lastValueSeconds = _valueSeconds;
            }

            _completedAndUpdate = false;
            return result;
        }

        public void Removed()
        {
            if (!_ticking)
            {
                throw new InvalidOperationException("Attempt to remove not added timer " + this + "!");
            }

            // Reset clears the timing and paused state but keeps the value and the callbacks.
            Reset();
        }

        public void AddOnCompleteCallback(Action<ITimer> value)
        {
            // A null callback is ignored; the list is created only when the first real callback is
            // added.
            if (value != null)
            {
                if (_onCompleteCallbackList == null)
                {
                    _onCompleteCallbackList = new InvocationList<Action<ITimer>>();
                }

                _onCompleteCallbackList.Add(value);
            }
        }

        public void RemoveOnCompleteCallback(Action<ITimer> value)
        {
            // Removing from a list that was never created does nothing.
            if (value != null)
            {
                _onCompleteCallbackList?.Remove(value);
            }
        }

        public void AddOnSecondPassedCallback(Action<ITimer> value)
        {
            if (value != null)
            {
                if (_onSecondPassedCallbackList == null)
                {
                    _onSecondPassedCallbackList = new InvocationList<Action<ITimer>>();
                }

                _onSecondPassedCallbackList.Add(value);
            }
        }

        public void RemoveOnSecondPassedCallback(Action<ITimer> value)
        {
            if (value != null)
            {
                _onSecondPassedCallbackList?.Remove(value);
            }
        }

        /// <summary>
        /// Outside Update this removes the timer from the manager and fires the complete callbacks
        /// itself. During a completing Update it does nothing, because Update fires them.
        /// </summary>
        public virtual void Complete()
        {
            if (!_ticking)
            {
                throw new InvalidOperationException("Attempt to update not started timer!");
            }

            // if timer is removed in update
            if (!_completedAndUpdate)
            {
                _timeManager?.RemoveTimer(this);

                _onCompleteCallbackList?.Invoke(InvokeCallback);
            }
        }

        /// <summary>
        /// Removes the timer from the manager without firing any complete callbacks.
        /// </summary>
        public void Cancel()
        {
            if (!_ticking)
            {
                throw new InvalidOperationException("Attempt to cancel not started timer!");
            }

            // if timer is removed in update
            if (!_completedAndUpdate)
            {
                _timeManager?.RemoveTimer(this);
            }
        }

        public override string ToString() => $"{GetType().Name}{{name={name}, valueSeconds={valueSeconds}}}";

        protected abstract bool DoUpdate(long currentUnixTimeMilliseconds);

        protected virtual void Reset()
        {
            _added = 0;
            _paused = 0;
            _ticking = false;
            _isPaused = false;
        }

        #region Dispose

        protected override void WillDispose()
        {
            base.WillDispose();

            // A timer still ticking at disposal is removed from the time manager.
            if (_ticking)
            {
                _timeManager?.RemoveTimer(this);
            }
        }

        protected override void DoManagedDispose()
        {
            Reset();

            _valueSeconds = 0;
            _timeManager = null;
            _name = null;

            // An InvalidOperationException from disposing either list is logged instead of thrown,
            // so the second list is still disposed and both fields are nulled.
            try
            {
                _onCompleteCallbackList?.Dispose();
            }
            catch (InvalidOperationException ex)
            {
                ULog.Error("Exception during _onCompleteCallbackList.DisposeTimer: " + ex);
            }
            _onCompleteCallbackList = null;

            try
            {
                _onSecondPassedCallbackList?.Dispose();
            }
            catch (InvalidOperationException ex)
            {
                ULog.Error("Exception during _onSecondPassedCallbackList.Dispose in Timer: " + ex);
            }
            _onSecondPassedCallbackList = null;
        }

        /// <summary>
        /// Passed to InvocationList.Invoke so that each callback receives this timer as its
        /// argument.
        /// </summary>
        private void InvokeCallback(Action<ITimer> action)
        {
            action.Invoke(this);
        }

        #endregion Dispose
    }
}
