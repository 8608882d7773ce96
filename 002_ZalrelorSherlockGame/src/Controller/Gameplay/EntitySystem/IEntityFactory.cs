/*
 * Declares the factory that builds every kind of game entity for the board: random elements,
 * crystals, combos, super combos and structures. Every create method is marked NotNull, so callers
 * need no null check on the result.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Support.Enum;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
	public interface IEntityFactory : IFactory
	{
		#region Random

		[NotNull]
		GameEntity CreateRandomElement();

		#endregion

		#region Crystal

		[NotNull]
		GameEntity CreateCrystal(ElementColor color, GameEntity entity = null);

		#endregion

		#region Combos

		[NotNull]
		GameEntity CreateBombCombo(bool withLightning = true);

		[NotNull]
		GameEntity CreateRainbowCombo(bool withLightning = true);

		[NotNull]
		GameEntity CreateDynamiteCombo(bool withLightning = true);

		[NotNull]
		GameEntity CreateLineCombo(Axis2D effectAxis, bool withLightning = true);


		[NotNull]
		GameEntity CreateSuperCombo(SuperComboType superComboType, int sourceEntityId, int targetEntityId);

		#endregion

		#region Structures

		[NotNull]
		GameEntity CreateCrate(int lives);

		[NotNull]
		GameEntity CreateRock(int lives);

		[NotNull]
		GameEntity CreateGlass(int lives);

		[NotNull]
		GameEntity CreateChain(int lives);

		[NotNull]
		GameEntity CreateButton();

		[NotNull]
		GameEntity CreateSpace();

		[NotNull]
		GameEntity CreateBarrier(Axis2D blockAxis);

		/// <summary>
		/// Returns an array, since a statuette spans width by height cells; both sizes are bytes,
		/// so each is at most 255.
		/// </summary>
		[NotNull]
		GameEntity[] CreateStatuette(Direction2D direction, byte width, byte height);

		[NotNull]
		GameEntity CreateKey();

		[NotNull]
		GameEntity CreateIce(int lives);

		[NotNull]
		GameEntity CreateConveyorHead(bool isClockwise);

		[NotNull]
		GameEntity CreateConveyorPlate();

		/// <summary>
		/// Conveyor cells are tied to a conveyor through conveyorId.
		/// </summary>
		[NotNull]
		GameEntity CreateConveyorCell(int conveyorId);

		[NotNull]
		GameEntity CreateCasket(ElementColor color, int numCrystals);

		#endregion
	}
}
