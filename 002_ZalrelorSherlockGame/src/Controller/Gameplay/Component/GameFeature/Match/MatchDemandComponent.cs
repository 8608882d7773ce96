/*
 * Game-context marker with no fields. ToString returns its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    [GameAttribute]
    public class MatchDemandComponent : IComponent
    {
        public override string ToString()
        {
            return "MatchDemand";
        }
    }
}
