using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState
{
	/// <summary>
	/// The system that FieldIdleSystem implements, as the factories return it.
	/// </summary>
	public interface IFieldIdleSystem : IInitializeSystem, ICleanupSystem, ITearDownSystem
	{
	}
}
