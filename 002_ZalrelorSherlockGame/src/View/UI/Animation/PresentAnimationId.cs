namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
  /// <summary>
  /// Animation names for a present.
  /// </summary>
  public static class PresentAnimationId
  {
    /// <summary>
    /// Анимация появления.
    /// </summary>
    public const string APPEARANCE = "Appearance";
  }
}
