using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy
{
	/// <summary>
	/// The system that EntityCleanupSystem implements, as the factories return it.
	/// </summary>
	public interface IEntityCleanupSystem : ICleanupSystem
	{
	}
}
