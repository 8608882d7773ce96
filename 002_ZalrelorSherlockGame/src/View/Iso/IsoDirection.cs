namespace Zalrelor.Sherlock.Game.View.Iso
{
  /// <summary>
  /// Направление взгляда игрока в изометрии.
  /// </summary>
  public enum IsoDirection
  {
    /// <summary>
    /// Направление не определено.
    /// </summary>
    None = 0,

    /// <summary>
    /// Слева вверх.
    /// </summary>
    LeftForward,

    /// <summary>
    /// Вверх.
    /// </summary>
    Forward,

    /// <summary>
    /// Вправа вверх.
    /// </summary>
    RightForward,

    /// <summary>
    /// Вправо.
    /// </summary>
    Right,

    /// <summary>
    /// Вправо вниз.
    /// </summary>
    RightBack,

    /// <summary>
    /// Назад.
    /// </summary>
    Back,

    /// <summary>
    /// Назад влево.
    /// </summary>
    LeftBack,

    /// <summary>
    /// Влево.
    /// </summary>
    Left
  }
}
