/*
 * Game-context marker component with no fields. ToString prints its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element
{
    [GameAttribute]
    public class ButtonComponent : IComponent
    {
        public override string ToString()
        {
            return "Button";
        }
    }
}
