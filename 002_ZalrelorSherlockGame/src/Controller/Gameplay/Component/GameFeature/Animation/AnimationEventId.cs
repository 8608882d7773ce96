/*
 * Holds string constants naming the Hit, Ready and Destroyed animation events.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation
{
	public static class AnimationEventId {
		public const string HIT = @"Hit";
		public const string READY = @"Ready";
		public const string DESTROYED = @"Destroyed";
	}
}
