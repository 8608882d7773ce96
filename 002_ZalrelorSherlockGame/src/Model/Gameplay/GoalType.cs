namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Тип цели.
    /// </summary>
    public enum GoalType : int
    {
        /// <summary>
        /// None is the default for an unset goal; Create and Collect are real goal kinds.
        /// </summary>
        None = 0,
        Create = 1,
        Collect = 2
    }
}
