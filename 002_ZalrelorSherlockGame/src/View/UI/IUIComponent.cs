namespace Zalrelor.Sherlock.Game.View.UI
{
  /// <summary>
  /// Элемент пользовательского интерфейса.
  /// </summary>
  public interface IUIComponent : IDisplayBehaviour, IPositionObject
  {
    /// <summary>
    /// Scale on each axis; a value of 1 means unscaled.
    /// </summary>
    float scaleX { get; set; }
    float scaleY { get; set; }
  }
}
