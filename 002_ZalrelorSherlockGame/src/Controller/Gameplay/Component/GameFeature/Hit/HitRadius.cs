/*
 * Lists hit radius kinds, with None as 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit
{
	public enum HitRadius
	{
		None,
		Bomb,
		Dynamite,
		Explosive,
	}
}
