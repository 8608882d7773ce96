using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.Model.Goal.ElementGoal
{
    /// <summary>
    /// Цель по элементу.
    /// </summary>
    public interface IElementGoal : IGoal
    {
        /// <summary>
        /// Board element type this goal tracks progress against.
        /// </summary>
        ElementType elementType { get; }
    }
}
