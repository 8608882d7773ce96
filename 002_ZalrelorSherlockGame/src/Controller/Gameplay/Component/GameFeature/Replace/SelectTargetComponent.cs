/*
 * State-context component that stores a SelectTargetType. ToString prints that type inside braces.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace
{
    [State]
    public class SelectTargetComponent : IComponent
    {
        public SelectTargetType type;

        public override string ToString() => "SelectTarget{" + this.type + "}";
    }
}
