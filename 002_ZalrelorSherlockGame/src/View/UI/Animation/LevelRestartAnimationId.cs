namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
  /// <summary>
  /// Animation names for the level restart screen.
  /// </summary>
  public static class LevelRestartAnimationId
  {
    /// <summary>
    /// Анимация пузыря.
    /// </summary>
    public const string BUBBLE_APPEAR = "BubbleAppear";

    /// <summary>
    /// Появление бесконечной жизни.
    /// </summary>
    public const string INF_LIVES_APPEAR = "InfLivesAppear";

    /// <summary>
    /// Бесконечная жизнь.
    /// </summary>
    public const string INF_LIVES_IDLE = "InfLivesIdle";

    /// <summary>
    /// Потеря жизни.
    /// </summary>
    public const string LOSE_LIFE_APPEAR = "LoseLifeAppear";

    /// <summary>
    /// Idle state after losing a life.
    /// </summary>
    public const string LOSE_LIFE_IDLE = "LoseLifeIdle";

    /// <summary>
    /// Пузырь.
    /// </summary>
    public const string BUBBLE_IDLE = "BubbleIdle";
  }
}
