using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
	/// <summary>
	/// The system that FindAvailablePlayerActionsFeature implements, as the factories return it.
	/// </summary>
	public interface IFindAvailablePlayerActionsFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
	{
	}
}
