/*
 * Data-less Game-context flag component whose presence alone carries meaning.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Shuffle
{
    [Game]
    public class PotentialMatchDemandComponent : IComponent
    {
        public override string ToString() =>
            $"PotentialMatchDemand";
    }
}
