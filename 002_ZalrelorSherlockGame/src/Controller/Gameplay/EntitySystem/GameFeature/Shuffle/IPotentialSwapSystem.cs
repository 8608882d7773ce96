using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
	/// <summary>
	/// The system that PotentialSwapSystem implements, as the factories return it.
	/// </summary>
	public interface IPotentialSwapSystem : IExecuteSystem
	{
	}
}
