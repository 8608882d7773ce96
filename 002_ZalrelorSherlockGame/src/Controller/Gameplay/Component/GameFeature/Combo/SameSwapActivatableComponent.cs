/*
 * Game-context flag component with no fields. Only its presence on an entity matters.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [GameAttribute]
    public class SameSwapActivatableComponent : IComponent
    {
        public override string ToString()
        {
            return "SameSwapActivatable";
        }
    }
}
