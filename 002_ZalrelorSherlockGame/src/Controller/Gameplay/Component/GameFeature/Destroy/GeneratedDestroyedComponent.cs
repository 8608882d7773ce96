/*
 * Game-context marker with no data that implements IAffectFieldComponent. It is separate from the
 * multi-context DestroyedComponent.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy
{
    [GameAttribute]
    public class GeneratedDestroyedComponent : IAffectFieldComponent
    {
        public override string ToString()
        {
            return "GeneratedDestroyed";
        }
    }
}
