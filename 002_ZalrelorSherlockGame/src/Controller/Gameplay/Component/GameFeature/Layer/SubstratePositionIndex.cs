/*
 * Lists substrate position indices; None is 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
	public enum SubstratePositionIndex
	{
		None,
		Glass,
		Statuette
	}
}
