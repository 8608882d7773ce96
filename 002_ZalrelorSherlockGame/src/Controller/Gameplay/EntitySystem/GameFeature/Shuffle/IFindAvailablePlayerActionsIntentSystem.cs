using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
	/// <summary>
	/// The system that FindAvailablePlayerActionsIntentSystem implements, as the factories return it.
	/// </summary>
	public interface IFindAvailablePlayerActionsIntentSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
	{
	}
}
