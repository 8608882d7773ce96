/*
 * Lists main layer position indices; None is 0, Default 1.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
	public enum MainLayerPositionIndex
	{
		None,

		Default
	}
}
