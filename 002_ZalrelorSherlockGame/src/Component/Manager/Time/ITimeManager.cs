/*
 * Joins a millisecond time provider, a per-frame update and disposal with a timer registry. Timers
 * are ITimeUpdatable entries whose methods take Unix time in milliseconds.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
	/// <summary>
	/// Менеджер времени.
	/// </summary>
	public interface ITimeManager : ITimeProvider, IUpdatable, IDisposable
	{
		DateTime currentTime { get; }

		void AddTimer([NotNull] ITimeUpdatable timer);
		void RemoveTimer([NotNull] ITimeUpdatable timer);
	}
}
