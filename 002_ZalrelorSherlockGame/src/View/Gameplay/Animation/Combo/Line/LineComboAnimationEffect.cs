/*
 * Five line combo effect kinds with explicit values 0 through 4.
 */
namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Combo.Line
{
  public enum LineComboAnimationEffect
  {
    Rocket = 0,

    Smoke1 = 1,

    Smoke2 = 2,

    Sparks = 3,

    Blocked = 4
  }
}
