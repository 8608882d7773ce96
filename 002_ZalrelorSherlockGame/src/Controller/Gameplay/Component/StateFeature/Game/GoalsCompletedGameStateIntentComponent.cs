/*
 * Data-less State-context flag component, printed as GoalsCompletedGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class GoalsCompletedGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"GoalsCompletedGameStateIntent";
    }
}
