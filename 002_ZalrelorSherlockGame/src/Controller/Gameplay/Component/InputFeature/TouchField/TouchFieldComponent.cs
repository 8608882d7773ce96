/*
 * Input-context component that stores two Unity Vector2 values, offset and size. ToString relies
 * on the Vector2 formatting for both.
 */
using Entitas;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.TouchField
{
    [Input]
    public class TouchFieldComponent : IComponent
    {
        public Vector2 offset;
        public Vector2 size;

        public override string ToString() =>
            $"TouchField{{offset={this.offset}, size={this.size}}}";
    }
}
