/*
 * Keeps a time manager and a timer factory, which Setup stores exactly once. Afterwards, each
 * create method builds a countdown timer through the factory, registers it with the manager and
 * returns it, and RemoveTimer unregisters one. The DateTime-based variants first turn the target
 * moment into whole seconds from the manager's current time. On dispose the manager reference is
 * only dropped, while the factory is disposed because this controller owns it.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Controller.Time
{
    public class TimeController : Controller, ITimeController
    {
        /// <summary>
        /// Shared with the factory and with other users; this controller never disposes it.
        /// </summary>
        private ITimeManager _timeManager;

        // Нужно проявить осторожность, т.к. мы передаём в фабрику менеджер,
        // и не зависим от контроллера, поэтому контроллер не будет жив сам по себе,
        // если выпилить объект фабрики отдельно
        [DisposeMode(DisposeModeType.Required)]
        private ITimeFactory _timeFactory;

        public ITimeManager timeManager => _timeManager;

        protected override LogSection defaultLogSection => LogSection.Time;

        /// <summary>
        /// One-time initialization: both arguments are required, and a second call throws even with
        /// the same objects. SetupComplete runs only after both fields are assigned.
        /// </summary>
        public void Setup(ITimeManager manager, ITimeFactory timeFactory)
        {
            if (manager == null)
                throw new ArgumentNullException(nameof(manager));

            if (timeFactory == null)
                throw new ArgumentNullException(nameof(timeFactory));

            if (_timeFactory != null || _timeManager != null)
                throw new InvalidOperationException($"Attempt to setup {nameof(TimeController)} again!");

            _timeManager = manager;
            _timeFactory = timeFactory;

            SetupComplete();
        }

        /// <summary>
        /// The factory null check also covers the manager, because Setup assigns both together. The
        /// seconds value goes to the factory unchecked.
        /// </summary>
        public ITimer CreateCountDownTimer(int countDownTimeSeconds, string name)
        {
            if (_timeFactory == null)
                throw new InvalidOperationException($"{nameof(TimeController)} hasn't been setup yet!");

            var timer = _timeFactory.CreateCountDownTimer(countDownTimeSeconds, name);
            _timeManager.AddTimer(timer);
            return timer;
        }

        public ITimer CreateCountDownTimerByDateTime(DateTime dateTime, string name)
        {
            if (_timeManager == null)
                throw new InvalidOperationException($"{nameof(TimeController)} hasn't been setup yet!");

            // Example: a target 90.6 s ahead gives 90.6, and Convert.ToInt32 rounds to nearest
            // (ties to even), giving 91. A target equal to now gives a 0-second timer. A span
            // beyond int range throws OverflowException from Convert.
            var now = _timeManager.currentTime;
            var seconds = dateTime.Subtract(now).TotalSeconds;

            if (seconds < 0)
                throw new ArgumentException($"{nameof(dateTime)} less than current time", nameof(dateTime));

            var sec = Convert.ToInt32(seconds);
            return CreateCountDownTimer(sec, name);
        }

        /// <summary>
        /// Unlike CreateCountDownTimerByDateTime, a moment already past returns null instead of
        /// throwing. A moment exactly equal to now still creates a timer.
        /// </summary>
        public ITimer CreateCountDownTimerIfNotExpired(DateTime dateTime, string name)
        {
            if (_timeManager == null)
                throw new InvalidOperationException($"{nameof(TimeController)} hasn't been setup yet!");

            var now = _timeManager.currentTime;
            if (now > dateTime)
            {
                return null;
            }

            return CreateCountDownTimerByDateTime(dateTime, name);
        }

        /// <summary>
        /// The setup check runs before the null check, so an unsetup controller reports that first.
        /// </summary>
        public void RemoveTimer(ITimeUpdatable timer)
        {
            if (_timeManager == null)
                throw new InvalidOperationException($"{nameof(TimeController)} hasn't been setup yet!");

            if (timer == null)
                throw new ArgumentNullException(nameof(timer));

            _timeManager.RemoveTimer(timer);
        }

        #region Disposable

        /// <summary>
        /// The manager is released without being disposed. The factory is disposed here, matching
        /// the DisposeMode attribute on its field.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _timeManager = null;
            _timeFactory?.Dispose();
            _timeFactory = null;
        }

        #endregion
    }
}
