/*
 * Data-less game-context marker that implements IAffectFieldComponent, like the Collected,
 * Destroyed and AnimationLocked markers.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Activate
{
    [GameAttribute]
    public class ReplacedComponent : IAffectFieldComponent
    {
        public override string ToString()
        {
            return "Replaced";
        }
    }
}
