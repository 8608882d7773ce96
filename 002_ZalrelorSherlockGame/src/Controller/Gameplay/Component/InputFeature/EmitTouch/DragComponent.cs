/*
 * Unique Input-context component with a source Position and a nullable target Position, which is
 * null when no target is set. ToString prints both.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch
{
    [Input, Unique]
    public class DragComponent : IComponent
    {
        public Position source;
        public Position? target;

        public override string ToString() =>
            $"Drag{{source={this.source}, target={this.target}}}";
    }
}
