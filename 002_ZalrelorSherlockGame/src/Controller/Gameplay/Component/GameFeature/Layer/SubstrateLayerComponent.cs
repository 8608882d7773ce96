/*
 * Game-context component that stores a SubstratePositionIndex, printed as SubstrateLayer{index}.
 * It is not marked Unique, so several entities may hold it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
    [Game]
    public class SubstrateLayerComponent : IComponent
    {
        public SubstratePositionIndex index;

        public override string ToString() => $"SubstrateLayer{{" + this.index + "}";
    }
}
