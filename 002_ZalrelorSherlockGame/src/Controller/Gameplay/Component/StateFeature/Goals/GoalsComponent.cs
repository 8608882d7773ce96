/*
 * Unique State-context component that holds the current goals as an IModelList of IGoal. ToString
 * prints "null" when the list is null and otherwise joins the goals with commas.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals
{
    [State, Unique]
    public class GoalsComponent : IComponent
    {
        public IModelList<IGoal> current;

        public override string ToString() =>
            $"Goals{{{(this.current == null ? "null" : string.Join<IGoal>(",", this.current))}}}";
    }
}
