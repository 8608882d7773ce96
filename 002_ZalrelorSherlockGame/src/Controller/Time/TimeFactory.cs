/*
 * Creates CountDownTimer instances bound to the time manager given at construction. It does not
 * register them anywhere; TimeController does that after calling it.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Model.Timer;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Time
{
    public class TimeFactory : Factory, ITimeFactory
    {
        private ITimeManager _timeManager;

        public TimeFactory([NotNull] ITimeManager timeManager)
        {
            if (timeManager == null)
                throw new ArgumentNullException(nameof(timeManager));

            _timeManager = timeManager;
        }

        public ICountDownTimer CreateCountDownTimer(int countDownSeconds, string name)
        {
            return new CountDownTimer(_timeManager, countDownSeconds, name);
        }

        #region Disposable

        /// <summary>
        /// Other owners still use the manager, so disposal only releases the reference.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // Do not dispose manager
            _timeManager = null;
        }

        #endregion
    }
}
