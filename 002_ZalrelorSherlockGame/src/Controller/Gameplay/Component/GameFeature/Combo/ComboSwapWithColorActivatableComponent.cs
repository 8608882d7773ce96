/*
 * Field-less game-context marker whose ToString returns its bare name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [GameAttribute]
    public class ComboSwapWithColorActivatableComponent : IComponent
    {
        public override string ToString()
        {
            return "ComboSwapWithColorActivatable";
        }
    }
}
