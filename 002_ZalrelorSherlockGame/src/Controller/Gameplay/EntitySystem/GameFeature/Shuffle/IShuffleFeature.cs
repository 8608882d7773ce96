using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
	/// <summary>
	/// The system that ShuffleFeature implements, as the factories return it.
	/// </summary>
	public interface IShuffleFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
	{
	}
}
