/*
 * Two move hint effects, DoubleTap as 0 and Glow as 1.
 */
namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Hint
{
  public enum MoveHintEffect
  {
    DoubleTap = 0,

    Glow = 1
  }
}
