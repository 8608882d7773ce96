namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
  /// <summary>
  /// Animation names for the glow effect.
  /// </summary>
  public static class GlowAnimationId
  {
    /// <summary>
    /// Анимация появления.
    /// </summary>
    public const string APPEARANCE = "Appearance";

    /// <summary>
    /// Нормальное состояние.
    /// </summary>
    public const string IDLE = "Idle";
  }
}
