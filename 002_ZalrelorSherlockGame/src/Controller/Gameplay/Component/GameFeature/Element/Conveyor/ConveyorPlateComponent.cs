/*
 * Field-less game-context marker component, meaningful only by its presence on an entity.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor
{
    [GameAttribute]
    public class ConveyorPlateComponent : IComponent
    {
        public override string ToString()
        {
            return $"ConveyorPlate";
        }
    }
}
