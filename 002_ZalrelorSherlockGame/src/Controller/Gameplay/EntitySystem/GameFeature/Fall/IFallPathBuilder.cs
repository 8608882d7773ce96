/*
 * Builds fall paths from from/to position moves and exposes them by index up to count, with Clear
 * to reset.
 */
using Pos = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
	public interface IFallPathBuilder
	{
		int count { get; }

		IFallPath this[int index] { get; }

		void Clear();
		void AddMove(Pos fromPosition, Pos toPosition);
	}
}
