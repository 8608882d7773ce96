/*
 * Input-context flag component with no fields, printed as OutsideTouch.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch
{
    [Input]
    public class OutsideTouchComponent : IComponent
    {
        public override string ToString() => "OutsideTouch";
    }
}
