/*
 * Game-context flag component with no fields, meaningful only through its presence on an entity.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate
{
    [GameAttribute]
    public class BonusMoveComboCreationLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "BonusMoveComboCreationLocked";
        }
    }
}
