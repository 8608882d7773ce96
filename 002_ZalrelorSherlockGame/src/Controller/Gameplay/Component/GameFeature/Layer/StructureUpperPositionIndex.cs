/*
 * Lists upper structure position indices; None is 0, Barrier 1.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
	public enum StructureUpperPositionIndex
	{
		None,

		Barrier,
	}
}
