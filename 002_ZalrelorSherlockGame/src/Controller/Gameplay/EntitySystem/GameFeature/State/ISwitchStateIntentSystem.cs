using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.State
{
	/// <summary>
	/// The system that SwitchStateIntentSystem implements, as the factories return it.
	/// </summary>
	public interface ISwitchStateIntentSystem : IExecuteSystem
	{
	}
}
