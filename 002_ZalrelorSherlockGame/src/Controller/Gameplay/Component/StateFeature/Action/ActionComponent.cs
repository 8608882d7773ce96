/*
 * State-context component that pairs an ActionType with an int entity id. ToString prints both
 * fields.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action
{
    [State]
    public class ActionComponent : IComponent
    {
        public ActionType type;
        public int entityId;

        public override string ToString() =>
            $"Action{{type={this.type}, entityId={this.entityId}}}";
    }
}
