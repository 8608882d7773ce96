/*
 * Component registered in both the Game and State contexts, holding one int entity id.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace
{
    [Game, State]
    public class TargetComponent : IComponent
    {
        public int entityId;

        public override string ToString() => "Target{" + this.entityId + "}";
    }
}
