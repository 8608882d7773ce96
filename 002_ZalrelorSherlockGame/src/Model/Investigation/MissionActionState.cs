/*
 * Mission action states stored as a byte and passed to IMissionAction.Update; None is zero, the
 * default value.
 */
namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Состояние действия миссии.
    /// </summary>
    public enum MissionActionState : byte
    {
        None = 0,
        Started = 1,
        TimerStarted = 2,
        TimerTimeUpProceed = 3,
        TimerCompleted = 4,
        CompleteProceed = 5,
        Completed = 6
    }
}
