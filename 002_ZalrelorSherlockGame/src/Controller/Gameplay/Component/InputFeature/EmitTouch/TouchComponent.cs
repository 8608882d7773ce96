/*
 * Input-context component that holds one Position, printed as Touch{position}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch
{
    [Input]
    public class TouchComponent : IComponent
    {
        public Position position;

        public override string ToString() => $"Touch{{" + this.position + "}";
    }
}
