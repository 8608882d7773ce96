/*
 * Game-context flag with no data. ToString gives its bare name for debug output.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate
{
    [GameAttribute]
    public class SpendBonusMoveLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "SpendBonusMoveLocked";
        }
    }
}
