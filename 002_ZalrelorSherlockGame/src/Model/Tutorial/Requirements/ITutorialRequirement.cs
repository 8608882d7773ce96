namespace Zalrelor.Sherlock.Game.Model.Tutorial.Requirements {
    /// <summary>
    /// A condition for starting a whole tutorial.
    /// </summary>
    public interface ITutorialRequirement {
    }
}
