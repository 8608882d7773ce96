/*
 * Names gameplay features that can be locked; None is 0.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Lock
{
	public enum GameplayFeature
	{
		None,

		DESTROY,
	}
}
