/*
 * Factory that creates a never-null countdown timer from a whole number of seconds and an optional
 * name.
 */
using Zalrelor.Sherlock.Game.Model.Timer;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Time
{
	public interface ITimeFactory : IFactory
	{
		[NotNull]
		ICountDownTimer CreateCountDownTimer(int countDownSeconds, [CanBeNull] string name);
	}
}
