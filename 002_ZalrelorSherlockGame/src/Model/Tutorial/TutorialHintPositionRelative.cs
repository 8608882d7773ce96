/*
 * What a tutorial hint position is relative to: nothing, the screen centre, or the highlight.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Tutorial
{
  public enum TutorialHintPositionRelative
  {
    None,
    ScreenCenter,
    Highlight
  }
}
