namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    /// <summary>
    /// A condition for starting a whole tutorial; each one is checked as a step requirement too.
    /// </summary>
    public interface ITutorialRequirement : ITutorialStepRequirement {
    }
}
