namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
  /// <summary>
  /// Sherlock character animation names for level start and end.
  /// </summary>
  public static class SherlockAnimationId
  {
    /// <summary>
    /// Шерлок отдаёт задание.
    /// </summary>
    public const string LEVEL_GOALS_START = "LevelGoalsStart";

    /// <summary>
    /// Шерлок обрадован прохождением уровня.
    /// </summary>
    public const string LEVEL_COMPLETE_START = "LevelCompleteStart";

    /// <summary>
    /// Шерлок достает подарок.
    /// </summary>
    public const string LEVEL_COMPLETE_REWARD = "LevelCompleteReward";

    /// <summary>
    /// Шерлок расстроен поражением на уровне.
    /// </summary>
    public const string LEVEL_FAIL = "LevelFailed";

    /// <summary>
    /// Шерлок понял, что можно исправить ошибку.
    /// </summary>
    public const string LEVEL_REPLAY_IDLE = "LevelRestartIdle";

    /// <summary>
    /// Обычное состояние.
    /// </summary>
    public const string IDLE = "Idle";
  }
}
