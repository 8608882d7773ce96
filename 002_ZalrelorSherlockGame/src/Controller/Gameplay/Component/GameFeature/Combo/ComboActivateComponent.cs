/*
 * Data-less game-context flag component. ToString prints its bare name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [GameAttribute]
    public class ComboActivateComponent : IComponent
    {
        public override string ToString()
        {
            return "ComboActivate";
        }
    }
}
