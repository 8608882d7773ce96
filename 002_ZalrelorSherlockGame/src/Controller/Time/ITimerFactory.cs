/*
 * Creates countdown timers from a number of seconds or from a target DateTime. The IfNotExpired
 * variant may return null; the other two never do.
 */
using Zalrelor.Sherlock.Game.Model.Timer;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Time
{
	public interface ITimerFactory
	{
		[NotNull]
		ITimer CreateCountDownTimer(int countDownTimeSeconds, [CanBeNull] string name);

		[NotNull]
		ITimer CreateCountDownTimerByDateTime(DateTime dateTime, [CanBeNull] string name);

		[CanBeNull]
		ITimer CreateCountDownTimerIfNotExpired(DateTime dateTime, [CanBeNull] string name);
	}
}
