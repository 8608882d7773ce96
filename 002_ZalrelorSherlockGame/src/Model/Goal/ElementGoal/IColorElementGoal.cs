using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.Model.Goal.ElementGoal
{
    /// <summary>
    /// Цель по цветному элементу.
    /// </summary>
    public interface IColorElementGoal : IElementGoal
    {
        /// <summary>
        /// Colour the goal counts, on top of the element type from IElementGoal.
        /// </summary>
        ElementColor color { get; }
    }
}
