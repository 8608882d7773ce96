/*
 * Data-less marker registered in the game, view, state, input and animation contexts, the widest
 * set among these components. It implements IAffectFieldComponent.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy
{
    [GameAttribute]
    [ViewAttribute]
    [StateAttribute]
    [InputAttribute]
    [AnimationAttribute]
    public class DestroyedComponent : IAffectFieldComponent
    {
        public override string ToString()
        {
            return "Destroyed";
        }
    }
}
