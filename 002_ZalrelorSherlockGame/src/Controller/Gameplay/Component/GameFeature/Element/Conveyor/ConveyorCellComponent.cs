/*
 * Game-context component storing one integer conveyor id. ToString prints the id in braces.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor
{
    [GameAttribute]
    public class ConveyorCellComponent : IComponent
    {
        public int conveyorId;

        public override string ToString()
        {
            return $"ConveyorCell{{{conveyorId}}}";
        }
    }
}
