/*
 * String keys for character idle, walk, walk speed multiplier, talk and stop. Each is a
 * compile-time constant, so callers embed the value itself.
 */
namespace Zalrelor.Sherlock.Game.View.Character
{
  public static class CharacterAnimationParams
  {
    public const string DEFAULT_IDLE_STATE = "Idle";

    public const string ANIMATION_WALK = "Walk";
    public const string WALK_SPEED_MULTIPLY = "WalkSpeedMultiplier";

    public const string ANIMATION_TALK = "Talk";

    public const string STOP_TRIGGER = "Stop";
  }
}
