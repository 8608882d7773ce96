namespace Zalrelor.Sherlock.Game.Model.Timer
{
  /// <summary>
  /// Таймер обратного отсчета: valueSeconds holds the whole seconds left.
  /// </summary>
  public interface ICountDownTimer : ITimer
  {
  }
}
