/*
 * Lists target selection kinds; None is 0, Default 1.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace
{
	public enum SelectTargetType
	{
		None,
		Default,
	}
}
