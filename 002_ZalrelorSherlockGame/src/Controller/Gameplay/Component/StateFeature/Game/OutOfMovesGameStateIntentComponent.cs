/*
 * Data-less State-context flag component, printed as OutOfMovesGameStateIntent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State]
    public class OutOfMovesGameStateIntentComponent : IComponent
    {
        public override string ToString() =>
            $"OutOfMovesGameStateIntent";
    }
}
