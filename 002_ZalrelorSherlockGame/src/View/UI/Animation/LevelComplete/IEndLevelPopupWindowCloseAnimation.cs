/*
 * Declares a parameterless callback type and an animation that exposes a settable callback for
 * prize fly completion.
 */
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
  public delegate void OnPrizesFlyCompleteCallback();

  public interface IEndLevelPopupWindowCloseAnimation : IAnimation
  {
    OnPrizesFlyCompleteCallback onPrizesFlyComplete { get; set; }
  }
}
