/*
 * Names radial explosion effect parts; DetonationEffect is value 0.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public enum RadialExplosionAnimationEffect
	{
		DetonationEffect,
		SlotEffect
	}
}
