using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation
{
	/// <summary>
	/// The system that FieldGenerationFeature implements, as the factories return it.
	/// </summary>
	public interface IFieldGenerationFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
	{
	}
}
