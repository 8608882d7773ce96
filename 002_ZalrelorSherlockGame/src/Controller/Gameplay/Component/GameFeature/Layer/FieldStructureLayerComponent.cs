/*
 * Data-less Game-context flag that marks an entity by its presence alone.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
    [Game]
    public class FieldStructureLayerComponent : IComponent
    {
        public override string ToString() => "FieldStructureLayer";
    }
}
