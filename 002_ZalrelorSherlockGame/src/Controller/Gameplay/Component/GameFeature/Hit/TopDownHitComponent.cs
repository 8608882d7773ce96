/*
 * Game-context component whose int damage defaults to 1. ToString prints it as TopDownHit{damage}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit
{
    [Game]
    public class TopDownHitComponent : IComponent
    {
        public int damage = 1;

        public override string ToString() => $"TopDownHit{{" + this.damage + "}";
    }
}
