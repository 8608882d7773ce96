/*
 * Names animation bones; with no None member, Left is value 0.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation
{
	public enum GameplayAnimationBoneId
	{
		Left,
		Right,
		Element,
		MainElement,
		Source,
		Target
	}
}
