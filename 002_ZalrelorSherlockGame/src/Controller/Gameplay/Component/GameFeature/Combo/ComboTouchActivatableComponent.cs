/*
 * Game-context flag component with no data, meaningful only when present on an entity.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [GameAttribute]
    public class ComboTouchActivatableComponent : IComponent
    {
        public override string ToString()
        {
            return "ComboTouchActivatable";
        }
    }
}
