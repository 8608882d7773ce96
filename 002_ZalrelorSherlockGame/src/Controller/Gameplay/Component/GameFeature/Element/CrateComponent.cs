/*
 * Game-context marker with no fields. ToString prints its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element
{
    [GameAttribute]
    public class CrateComponent : IComponent
    {
        public override string ToString()
        {
            return "Crate";
        }
    }
}
