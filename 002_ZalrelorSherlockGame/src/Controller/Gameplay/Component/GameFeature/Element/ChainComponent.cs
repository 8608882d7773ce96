/*
 * Field-less game-context marker component. ToString prints its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element
{
    [GameAttribute]
    public class ChainComponent : IComponent
    {
        public override string ToString()
        {
            return "Chain";
        }
    }
}
