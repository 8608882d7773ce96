/*
 * Game-context marker without fields. It carries meaning only by being present on an entity.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [GameAttribute]
    public class ComboSwapActivatableComponent : IComponent
    {
        public override string ToString()
        {
            return "ComboSwapActivatable";
        }
    }
}
