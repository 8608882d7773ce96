/*
 * Keeps a set of timer objects and advances them from a pluggable clock, at most once per 500
 * milliseconds of clock time. Update always records the current time but walks the timers only
 * when that interval has passed. Each timer's Update result says whether it is finished, and
 * finished timers are removed and told so. Adding a null or duplicate timer throws, as does
 * removing a null or unknown one. Every timer gets Added on entry and Removed on exit, including
 * at dispose.
 */
using System;
using Zalrelor.Sherlock.Support.DataStructure;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
    public class TimeManager : Disposable, ITimeManager
    {
        private static readonly DateTime _unixtimeStart =
            new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly SafeStorage<ITimeUpdatable> _timerList;

        private ITimeProvider _timeProvider;

        /// <summary>
        /// Time read by the most recent Update call; it is passed to every timer in the walk that
        /// follows.
        /// </summary>
        private long _currentUpdateTimeMilliseconds;
        private long _previousTimerUpdateTimeMilliseconds;

        public TimeManager([NotNull] ITimeProvider timeProvider)
        {
            if (timeProvider == null)
            {
                throw new ArgumentNullException(nameof(timeProvider));
            }

            _timeProvider = timeProvider;
            _timerList = new SafeStorage<ITimeUpdatable>();
        }

        public long currentTimeMilliseconds => _timeProvider?.currentTimeMilliseconds ?? 0;

        public void AddTimer(ITimeUpdatable timer)
        {
            if (timer == null)
            {
                throw new ArgumentNullException(nameof(timer));
            }

            if (_timerList.Contains(timer))
            {
                throw new ArgumentException(
                    "Attempt to add an already existent timer!", nameof(timer));
            }

            _timerList.Add(timer);
            timer.Added(currentTimeMilliseconds);
        }

        public void Update()
        {
            var currentTimeMillisecond = currentTimeMilliseconds;
            _currentUpdateTimeMilliseconds = currentTimeMillisecond;

            // If the last walk was at 1000 and the clock reads 1400, the call returns early; at
            // 1500 it walks. The starting value 0 lets the first call walk once the clock reads
            // 500 or more.
            if (currentTimeMillisecond - _previousTimerUpdateTimeMilliseconds < 500)
            {
                return;
            }

            _timerList.ForEach(UpdateTimer);

            _previousTimerUpdateTimeMilliseconds = currentTimeMillisecond;
        }

        public void RemoveTimer(ITimeUpdatable timer)
        {
            if (timer == null)
            {
                throw new ArgumentNullException(nameof(timer));
            }

            if (!_timerList.Contains(timer))
            {
                throw new ArgumentException(
                    "Attempt to remove non existent timer!", nameof(timer));
            }

            _timerList.Remove(timer);
            timer.Removed();
        }

        public DateTime currentTime => _unixtimeStart.AddMilliseconds(_timeProvider.currentTimeMilliseconds);

        protected override void DoManagedDispose()
        {
            var localTimerList = _timerList;
            localTimerList.ForEach(TimerRemoved);
            localTimerList.Clear();

            _timeProvider = null;

            _previousTimerUpdateTimeMilliseconds = 0;
        }

        private void UpdateTimer(ITimeUpdatable item)
        {
            // A true result means the timer is done, so it leaves the list and gets Removed.
            var res = item.Update(_currentUpdateTimeMilliseconds);
            if (res)
            {
                _timerList.Remove(item);
                item.Removed();
            }
        }

        private void TimerRemoved(ITimeUpdatable item)
        {
            item.Removed();
        }
    }
}
