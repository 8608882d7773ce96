/*
 * Animation-context component carrying a delay animation, a source id and a position.
 */
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation
{
    [AnimationAttribute]
    public class RadialExplosionAnimationParamComponent : Entitas.IComponent
    {
        public IAnimation delay;
        /// <summary>
        /// PrimaryEntityIndex makes sourceId a unique lookup key, so at most one entity may carry a
        /// given source id.
        /// </summary>
        [PrimaryEntityIndex]
        public int sourceId;
        public Position position;

        public override string ToString()
        {
            return $"RadialExplosionAnimationParam{{delay={delay.GetDefaultStringRepresentation()}, sourceId={sourceId}, position={position}}}";
        }
    }
}
