namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
  /// <summary>
  /// Event names sent by the present animation; they must match the animation events.
  /// </summary>
  public static class PresentAnimationEventId
  {
    /// <summary>
    /// Подарок долетел до цели.
    /// </summary>
    public const string FLYED = "Flyed";

    /// <summary>
    /// Подарок открывается.
    /// </summary>
    public const string OPENING = "Opening";

    /// <summary>
    /// Подарок открыт.
    /// </summary>
    public const string OPENED = "Opened";
  }
}
