/*
 * Game-context flag component with no fields. ToString returns its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Changed
{
    [GameAttribute]
    public class FallenComponent : IComponent
    {
        public override string ToString()
        {
            return "Fallen";
        }
    }
}
