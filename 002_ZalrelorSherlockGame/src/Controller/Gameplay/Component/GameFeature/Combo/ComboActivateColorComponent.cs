/*
 * Game-context component storing one ElementColor. ToString prints the color in braces.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [GameAttribute]
    public class ComboActivateColorComponent : IComponent
    {
        public ElementColor color;
        
        public override string ToString()
        {
            return $"ComboActivateColor{{{color}}}";
        }
    }
}
