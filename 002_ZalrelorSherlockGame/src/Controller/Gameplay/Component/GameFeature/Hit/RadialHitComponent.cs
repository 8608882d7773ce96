/*
 * State-context component that pairs a center Position with a HitRadius, which
 * HitRadiusExtension.ToValue turns into an int.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit
{
    [State]
    public class RadialHitComponent : IComponent
    {
        public Position center;
        public HitRadius radius;

        public override string ToString() =>
            $"RadialHit{{center={this.center}, radius={this.radius}}}";
    }
}
