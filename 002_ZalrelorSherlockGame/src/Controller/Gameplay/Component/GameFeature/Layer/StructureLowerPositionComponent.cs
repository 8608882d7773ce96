/*
 * Game-context component that holds one StructureLowerPositionIndex, which ToString shows in
 * braces. It is not marked Unique, so many entities may carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
    [Game]
    public class StructureLowerPositionComponent : IComponent
    {
        public StructureLowerPositionIndex index;

        public override string ToString() => $"StructureLowerPosition{{" + this.index + "}";
    }
}
