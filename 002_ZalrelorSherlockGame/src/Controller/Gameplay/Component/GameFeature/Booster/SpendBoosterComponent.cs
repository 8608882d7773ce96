/*
 * Data-less game-context marker whose ToString returns just its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster
{
    [GameAttribute]
    public class SpendBoosterComponent : IComponent
    {
        public override string ToString()
        {
            return "SpendBooster";
        }
    }
}
