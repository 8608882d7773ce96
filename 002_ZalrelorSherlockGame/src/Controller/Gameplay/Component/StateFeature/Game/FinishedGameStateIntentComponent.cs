/*
 * Data-less State-context flag component, printed as FinishedGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class FinishedGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"FinishedGameStateIntent";
    }
}
