/*
 * Game-context flag component with no fields, printed as ShuffleIgnore.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Shuffle
{
    [Game]
    public class ShuffleIgnoreComponent : IComponent
    {
        public override string ToString() =>
            $"ShuffleIgnore";
    }
}
