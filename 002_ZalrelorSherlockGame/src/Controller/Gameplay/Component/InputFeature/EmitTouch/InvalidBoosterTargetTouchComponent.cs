/*
 * Data-less Input-context flag component, identified by its presence alone.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch
{
    [Input]
    public class InvalidBoosterTargetTouchComponent : IComponent
    {
        public override string ToString() => "InvalidBoosterTargetTouch";
    }
}
