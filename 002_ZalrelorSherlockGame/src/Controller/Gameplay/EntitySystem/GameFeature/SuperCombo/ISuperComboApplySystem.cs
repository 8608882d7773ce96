using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.SuperCombo
{
	/// <summary>
	/// The system that SuperComboApplySystem implements, as the factories return it.
	/// </summary>
	public interface ISuperComboApplySystem : IExecuteSystem
	{
	}
}
