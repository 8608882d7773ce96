/*
 * Input-context component that holds a source Position and a target Position. ToString prints them
 * as SwapInput{source=..., target=...}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Swap
{
    [Input]
    public class SwapInputComponent : IComponent
    {
        public Position sourcePosition;
        public Position targetPosition;

        public override string ToString() =>
            $"SwapInput{{source={this.sourcePosition}, target={this.targetPosition}}}";
    }
}
