/*
 * Data-less State-context flag component, printed as FailedGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class FailedGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"FailedGameStateIntent";
    }
}
