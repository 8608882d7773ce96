/*
 * Data-less State-context flag component, printed as PassiveBoostersGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class PassiveBoostersGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"PassiveBoostersGameStateIntent";
    }
}
