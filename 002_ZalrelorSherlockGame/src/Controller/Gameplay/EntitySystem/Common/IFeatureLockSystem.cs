using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
	/// <summary>
	/// The system that FeatureLockSystem implements, as the factories return it.
	/// </summary>
	public interface IFeatureLockSystem : IInitializeSystem, ITearDownSystem
	{
	}
}
