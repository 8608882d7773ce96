namespace Zalrelor.Sherlock.Game.Model.Timer
{
  /// <summary>
  /// A countdown timer: valueSeconds holds the whole seconds left.
  /// </summary>
  public interface ICountDownTimer : ITimer
  {
  }
}
