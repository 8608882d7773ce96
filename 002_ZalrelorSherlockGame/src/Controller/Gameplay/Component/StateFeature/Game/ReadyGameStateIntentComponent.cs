/*
 * Data-less State-context flag component, printed as ReadyGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class ReadyGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"ReadyGameStateIntent";
    }
}
