/*
 * Data-less State-context flag component, printed as PlayingGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class PlayingGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"PlayingGameStateIntent";
    }
}
