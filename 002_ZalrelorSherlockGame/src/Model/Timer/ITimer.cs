/*
 * A pausable timer model that reports its value in seconds, raises property changes and also
 * implements the time-updatable contract. Callers can pause, resume, complete or cancel it. They
 * can add or remove callbacks for completion and for each passed second, and a null callback may
 * be passed to any of these four methods.
 */
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager.Time;

namespace Zalrelor.Sherlock.Game.Model.Timer
{
  /// <summary>
  /// Таймер для <see cref="ITimerView"/>.
  /// </summary>
  public interface ITimer : IBindableModel, ITimerValue, INotifyPropertyChanged, ITimeUpdatable
  {
    bool isPaused { get; }
    bool isRunning { get; }

    void Pause();
    void Resume();

    void AddOnCompleteCallback([CanBeNull] Action<ITimer> value);
    void RemoveOnCompleteCallback([CanBeNull] Action<ITimer> value);

    void AddOnSecondPassedCallback([CanBeNull] Action<ITimer> value);
    void RemoveOnSecondPassedCallback([CanBeNull] Action<ITimer> value);

    void Complete();
    void Cancel();
  }
}
