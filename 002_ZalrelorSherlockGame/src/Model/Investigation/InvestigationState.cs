/*
 * Investigation states; NotStarted is zero, so a default value reads as not started.
 */
namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Состояние расследования.
    /// </summary>
    public enum InvestigationState : int
    {
        NotStarted = 0,
        Starting = 1,
        InProgress = 2
    }
}
