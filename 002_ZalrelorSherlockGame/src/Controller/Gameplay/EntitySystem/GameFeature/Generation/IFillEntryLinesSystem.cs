using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Generation
{
	/// <summary>
	/// The system that FillEntryLinesSystem implements, as the factories return it.
	/// </summary>
	public interface IFillEntryLinesSystem : IReactiveSystem
	{
	}
}
