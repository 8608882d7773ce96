using Zalrelor.Sherlock.Game.Controller.View.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Goal
{
    /// <summary>
    /// Контекст отрисовки целей уровня.
    /// </summary>
    public interface IGoalRendererContext : IUIAnimationContext
    {
    }
}
