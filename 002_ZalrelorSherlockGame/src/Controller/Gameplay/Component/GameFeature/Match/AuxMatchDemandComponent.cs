/*
 * Game-context flag component without fields, used only by its presence on an entity.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    [GameAttribute]
    public class AuxMatchDemandComponent : IComponent
    {
        public override string ToString()
        {
            return "AuxMatchDemand";
        }
    }
}
