/*
 * Flag component with no context attribute and no data. ToString gives its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit.Prerequisite
{
    public class HitByMatchAdjacencyComponent : IComponent
    {
        public override string ToString() =>
            $"HitByMatchAdjacency";
    }
}
