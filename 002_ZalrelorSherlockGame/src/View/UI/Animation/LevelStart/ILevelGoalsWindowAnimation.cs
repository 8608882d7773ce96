/*
 * Animation whose Setup receives the level goals window, which must not be null.
 */
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelStart
{
  public interface ILevelGoalsWindowAnimation : IAnimation
  {
    void Setup([NotNull] IUILevelGoalsWindow window);
  }
}
