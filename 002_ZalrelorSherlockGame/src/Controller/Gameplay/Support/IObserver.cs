using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
	/// <summary>
	/// Collects entities while active; count is the number collected.
	/// </summary>
	public interface IObserver
	{
		int count { get; }

		void Activate();
		void Deactivate();
		void ClearCollectedEntities();
	}
}
