/*
 * Registers and cancels IUpdatable objects for update calls; both methods are annotated to accept
 * null, and the manager itself is disposable.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
	/// <summary>
	/// Менеджер обновляемых объектов.
	/// </summary>
	public interface IUpdateManager : IDisposable
	{
		void RegisterForUpdate([CanBeNull] IUpdatable updatable);
		void CancelUpdate([CanBeNull] IUpdatable updatable);
	}
}
