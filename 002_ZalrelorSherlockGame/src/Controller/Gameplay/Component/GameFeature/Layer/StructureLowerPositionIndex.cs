/*
 * Lists lower structure position indices; None is 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
	public enum StructureLowerPositionIndex
	{
		None,

		ConveyorPlate,
		Conveyor
	}
}
