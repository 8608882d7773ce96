/*
 * Exposes a timer's current value as whole seconds.
 */
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Timer
{
  /// <summary>
  /// Таймер.
  /// </summary>
  public interface ITimerValue
  {
    int valueSeconds { get; }
  }
}
