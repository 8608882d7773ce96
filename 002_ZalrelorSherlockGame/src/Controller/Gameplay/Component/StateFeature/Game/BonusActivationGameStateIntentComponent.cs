/*
 * Data-less State-context flag component, printed as BonusActivationGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class BonusActivationGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"BonusActivationGameStateIntent";
    }
}
