using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState
{
	/// <summary>
	/// The system that TurnCounterSystem implements, as the factories return it.
	/// </summary>
	public interface ITurnCounterSystem : IReactiveSystem
	{
	}
}
