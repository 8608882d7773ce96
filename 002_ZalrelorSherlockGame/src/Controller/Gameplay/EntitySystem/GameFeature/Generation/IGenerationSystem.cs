using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation
{
	/// <summary>
	/// The system that GenerationSystem implements, as the factories return it.
	/// </summary>
	public interface IGenerationSystem : IInitializeSystem, IExecuteSystem, ICleanupSystem
	{
	}
}
