/*
 * Contract for a location marker bound to one mission action, plus flags describing the phase of
 * its timer.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Investigation;

namespace Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker
{
    public interface IUILocationTimerMarker : IIsoView, IIsoMovable
    {
        /// <summary>
        /// May be null, as annotated; Setup itself requires a non-null action.
        /// </summary>
        [CanBeNull]
        IMissionAction missionAction { get; }
        void Setup([NotNull] IMissionAction missionAction);
    }

    /// <summary>
    /// Состояние маркера таймера на локации.
    /// </summary>
    [Flags]
    public enum LocationTimerMarkerState
    {
        /// <summary>
        /// Each value is a distinct bit, so states can be combined in one mask.
        /// </summary>
        None = 0,
        NotStarted = 1,
        Proceed = 2,
        Ready = 4,
        Completed = 8,
    }
}
