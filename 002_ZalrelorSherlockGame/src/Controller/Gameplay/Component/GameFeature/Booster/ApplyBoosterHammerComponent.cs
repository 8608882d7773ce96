/*
 * Game-context marker with no fields that implements IApplyBoosterComponent, alongside
 * ApplyBoosterExplosiveComponent.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster
{
    [GameAttribute]
    public class ApplyBoosterHammerComponent : IApplyBoosterComponent
    {
        public override string ToString()
        {
            return "ApplyBoosterHammer";
        }
    }
}
