/*
 * Game-context flag component without data, meaningful only through its presence on an entity.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster
{
    [GameAttribute]
    public class ApplyBoosterLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "ApplyBoosterLocked";
        }
    }
}
