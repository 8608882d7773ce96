/*
 * Describes a fall path of board positions that can be extended with Add, exposes a to position,
 * and returns its positions as a non-null array.
 */
using JetBrains.Annotations;

using Pos = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
	public interface IFallPath
	{
		Pos to { get; }

		void Add(Pos value);

		[NotNull]
		Pos[] ToRawPath();
	}
}
