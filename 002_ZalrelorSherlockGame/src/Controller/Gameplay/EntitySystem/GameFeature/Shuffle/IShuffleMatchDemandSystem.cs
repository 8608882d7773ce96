using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
	/// <summary>
	/// The system that ShuffleMatchDemandSystem implements, as the factories return it.
	/// </summary>
	public interface IShuffleMatchDemandSystem : IExecuteSystem
	{
	}
}
