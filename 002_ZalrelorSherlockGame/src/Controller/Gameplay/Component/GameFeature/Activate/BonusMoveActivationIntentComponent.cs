/*
 * Data-less game-context marker. Its presence on an entity is its whole content.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate
{
    [GameAttribute]
    public class BonusMoveActivationIntentComponent : IComponent
    {
        public override string ToString()
        {
            return "BonusMoveActivationIntent";
        }
    }
}
