/*
 * Runs as an Entitas initialize system and receives its entity factory, game context and level
 * data through Setup. None of these three may be null.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Model;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
	public interface IFieldSystem : IInitializeSystem
	{
		void Setup([NotNull] IEntityFactory entityFactory, [NotNull] GameContext gameContext,
			[NotNull] ILevelDataContainer levelDataContainer);
	}
}
