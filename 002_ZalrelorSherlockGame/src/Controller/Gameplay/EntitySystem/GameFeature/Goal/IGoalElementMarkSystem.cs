using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Goal
{
	/// <summary>
	/// The system that GoalElementMarkSystem implements, as the factories return it.
	/// </summary>
	public interface IGoalElementMarkSystem : IInitializeSystem, ITearDownSystem
	{
	}
}
