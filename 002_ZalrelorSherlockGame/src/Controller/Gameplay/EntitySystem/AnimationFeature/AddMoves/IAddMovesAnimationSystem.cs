using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AddMoves
{
	/// <summary>
	/// The system that AddMovesAnimationSystem implements, as the factories return it.
	/// </summary>
	public interface IAddMovesAnimationSystem : IReactiveSystem
	{
	}
}
