/*
 * Game-context marker component without data. ToString prints its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element
{
    [GameAttribute]
    public class IceComponent : IComponent
    {
        public override string ToString()
        {
            return "Ice";
        }
    }
}
