/*
 * Component storing one ComboType. Unlike its neighbours it carries no context attribute.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    public class MatchedComboComponent : IComponent
    {
        public ComboType comboType;

        public override string ToString()
        {
            return $"MatchedCombo{{{comboType}}}";
        }
    }
}
