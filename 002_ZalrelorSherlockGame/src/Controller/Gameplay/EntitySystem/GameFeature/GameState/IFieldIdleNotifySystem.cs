using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.GameState
{
	/// <summary>
	/// The system that FieldIdleNotifySystem implements, as the factories return it.
	/// </summary>
	public interface IFieldIdleNotifySystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
	{
	}
}
