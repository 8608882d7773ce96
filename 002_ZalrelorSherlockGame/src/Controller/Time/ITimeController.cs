/*
 * Time controller contract: it creates timers as an ITimerFactory, exposes the time manager given
 * to Setup, and can remove an updatable timer.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Time
{
	public interface ITimeController : IController, ITimerFactory
	{
		ITimeManager timeManager { get; }

		void Setup([NotNull] ITimeManager manager, [NotNull] ITimeFactory timeFactory);

		void RemoveTimer([NotNull] ITimeUpdatable timer);
	}
}
