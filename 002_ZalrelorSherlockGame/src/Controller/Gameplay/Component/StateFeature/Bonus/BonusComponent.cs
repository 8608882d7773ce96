/*
 * State-context component that holds a ComboType from the Combo namespace. ToString prints it as
 * Bonus{type}.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Bonus
{
    [State]
    public class BonusComponent : IComponent
    {
        public ComboType type;

        public override string ToString() => "Bonus{" + this.type + "}";
    }
}
