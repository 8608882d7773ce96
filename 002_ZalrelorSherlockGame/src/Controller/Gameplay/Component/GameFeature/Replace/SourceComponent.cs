/*
 * State-context component that holds one int entity id, printed as Source{id}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace
{
    [State]
    public class SourceComponent : IComponent
    {
        public int entityId;

        public override string ToString() => "Source{" + this.entityId + "}";
    }
}
