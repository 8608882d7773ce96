/*
 * Game-context marker with no data that implements IApplyBoosterComponent, as
 * ApplyBoosterHammerComponent also does.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster
{
    [GameAttribute]
    public class ApplyBoosterExplosiveComponent : IApplyBoosterComponent
    {
        public override string ToString()
        {
            return "ApplyBoosterExplosive";
        }
    }
}
