/*
 * Data-less State-context flag component, printed as LeaveGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class LeaveGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"LeaveGameStateIntent";
    }
}
