namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Move
{
  /// <summary>
  /// Stages of the extra-moves booster effect.
  /// </summary>
  public enum ApplyBoosterMovesEffect
  {
    /// <summary>
    /// Появление статика получения прибавки ходов.
    /// </summary>
    Appear = 0,

    /// <summary>
    /// Применение прибавки ходов.
    /// <para>Используется для эффекта вокруг счётчика ходов.</para>
    /// </summary>
    Apply = 1,

    /// <summary>
    /// Забор прибавки ходов.
    /// <para>Используется для эффекта вокруг значка ходов.</para>
    /// </summary>
    Fly = 2
  }
}
