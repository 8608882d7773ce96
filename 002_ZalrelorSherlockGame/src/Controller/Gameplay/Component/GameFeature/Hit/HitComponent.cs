/*
 * Game-context component with an int damage field that defaults to 1 when it is not set.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit
{
    [Game]
    public class HitComponent : IComponent
    {
        public int damage = 1;

        public override string ToString() => $"Hit{{" + this.damage + "}";
    }
}
