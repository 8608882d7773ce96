namespace Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions {
    /// <summary>
    /// What ends a tutorial step.
    /// </summary>
    public interface ITutorialCompleteCondition {
    }
}
