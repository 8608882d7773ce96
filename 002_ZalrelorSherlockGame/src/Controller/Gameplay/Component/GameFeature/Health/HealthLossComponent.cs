/*
 * Game-context component that carries a single int amount. ToString renders it as
 * HealthLoss{value}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Health
{
    [Game]
    public class HealthLossComponent : IComponent
    {
        public int value;

        public override string ToString() => $"HealthLoss{{" + this.value + "}";
    }
}
