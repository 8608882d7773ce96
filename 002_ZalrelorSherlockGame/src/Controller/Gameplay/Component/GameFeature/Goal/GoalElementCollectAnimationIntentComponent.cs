/*
 * Game-context component that carries one int goal index. ToString shows the index in braces for
 * logging.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Goal
{
    [Game]
    public class GoalElementCollectAnimationIntentComponent : IComponent
    {
        public int goalIndex;

        public override string ToString() =>
            $"GoalElementCollectAnimationIntent{{" + this.goalIndex + "}";
    }
}
