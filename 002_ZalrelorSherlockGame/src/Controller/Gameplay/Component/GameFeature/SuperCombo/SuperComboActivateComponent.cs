/*
 * Data-less Game-context flag component, printed as SuperComboActivate.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo
{
    [Game]
    public class SuperComboActivateComponent : IComponent
    {
        public override string ToString() =>
            $"SuperComboActivate";
    }
}
