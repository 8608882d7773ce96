using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
  /// <summary>
  /// Управление анимированным цветом.
  /// </summary>
  public interface IUISpineAnimatedColor : IUIComponent
  {
    /// <summary>
    /// Color applied to the animated element.
    /// </summary>
    Color color { get; set; }
  }
}
