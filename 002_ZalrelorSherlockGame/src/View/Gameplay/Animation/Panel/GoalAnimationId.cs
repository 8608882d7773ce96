namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Panel
{
  /// <summary>
  /// Animation names for the goals panel.
  /// </summary>
  public static class GoalAnimationId
  {
    /// <summary>
    /// Добавление цели в панель.
    /// </summary>
    public const string GOAL_ADD = "GoalAdd";

    /// <summary>
    /// Отметка о выполнении цели.
    /// </summary>
    public const string GOAL_COLLECTED_MARK = "GoalCollectedMark";
  }
}
