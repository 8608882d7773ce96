namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
  /// <summary>
  /// Error domain for tasks that change a player's lives.
  /// </summary>
  public class PlayerLivesErrorCode
  {
    /// <summary>
    /// Unknown error
    /// </summary>
    public const int UNKNOWN = 0;

    /// <summary>
    /// Gets domain for this error codes.
    /// </summary>
    public static readonly string domain = "Zalrelor.Sherlock.Player.Lives";
  }
}
