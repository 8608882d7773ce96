/*
 * Input-context component that holds one Position. ToString embeds that position inside
 * BoosterTouch{}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Booster
{
    [Input]
    public class BoosterTouchComponent : IComponent
    {
        public Position position;

        public override string ToString() => $"BoosterTouch{{" + this.position + "}";
    }
}
