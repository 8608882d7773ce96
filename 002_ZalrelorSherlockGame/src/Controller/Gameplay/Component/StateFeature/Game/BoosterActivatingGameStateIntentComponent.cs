/*
 * Data-less State-context flag component, printed as BoosterActivatingGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class BoosterActivatingGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"BoosterActivatingGameStateIntent";
    }
}
