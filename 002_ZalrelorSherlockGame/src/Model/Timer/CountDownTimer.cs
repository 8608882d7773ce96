/*
 * Timer that counts down from a given number of seconds. On each update it measures the
 * milliseconds passed since the timer was added and derives the remaining whole seconds, rounded
 * up and clamped at 0. It reports completion once the full span has passed. Forcing Complete on a
 * running timer sets the value to 0 before the base completion runs.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Timer
{
    public class CountDownTimer : Timer, ICountDownTimer
    {
        private readonly int _countDownTimeMilliseconds;

        public CountDownTimer([NotNull]ITimeManager timeManager, int countDownTimeSeconds, [CanBeNull]string name) : base(timeManager, name)
        {
            // The value starts at the full count, so it reads correctly before the first update.
            _valueSeconds = countDownTimeSeconds;
            _countDownTimeMilliseconds = countDownTimeSeconds * TimeUtil.MILLISECONDS_PER_SECOND;
        }

        public override void Complete()
        {
            if (this.isRunning)
            {
                _valueSeconds = 0;
                base.Complete();
            }
        }

        protected override bool DoUpdate(long currentUnixTimeMilliseconds)
        {
            var passedMilliseconds = currentUnixTimeMilliseconds - _added;
            // A current time earlier than the add time is logged and treated as no time having
            // passed.
            if (passedMilliseconds < 0)
            {
                ULog.Error("Got current time less than added: " + passedMilliseconds + ", values seconds: " + _valueSeconds);
                passedMilliseconds = 0;
            }
            // Example: a 10 s timer with 2300 ms passed gives (10000 - 2300)/1000 = 7.7, rounded
            // up to 8; at 9999 ms it still shows 1, and it reaches 0 only at 10000 ms.
            _valueSeconds = (int) Mathf.Ceil((_countDownTimeMilliseconds - passedMilliseconds) / 1000f);
            if (_valueSeconds < 0)
            {
                _valueSeconds = 0;
            }
            // Completion is judged on raw milliseconds rather than on the rounded seconds.
            return passedMilliseconds >= _countDownTimeMilliseconds;
        }
    }
}
