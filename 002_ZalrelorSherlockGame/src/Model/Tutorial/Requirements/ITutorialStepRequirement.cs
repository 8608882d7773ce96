namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    /// <summary>
    /// A condition for showing one tutorial step.
    /// </summary>
    public interface ITutorialStepRequirement {
    }
}
