/*
 * Game-context component holding a single Position named next. ToString prints it in braces.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor
{
    [GameAttribute]
    public class ConveyorNextPositionComponent : IComponent
    {
        public Position next;

        public override string ToString()
        {
            return $"ConveyorNextPosition{{{next}}}";
        }
    }
}
