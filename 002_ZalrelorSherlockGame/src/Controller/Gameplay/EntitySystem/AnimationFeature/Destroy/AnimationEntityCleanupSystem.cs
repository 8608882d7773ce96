/*
 * Supplies the shared entity cleanup base with the group of animation entities that carry the
 * Destroyed component; the base acts on that group.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Destroy
{
    public class AnimationEntityCleanupSystem : EntityCleanupSystem<AnimationEntity>
    {
        public AnimationEntityCleanupSystem(
            [NotNull] IContext<AnimationEntity> context) : base(context)
        {
        }

        protected override IGroup<AnimationEntity> GetDestroyGroup(IContext<AnimationEntity> context)
        {
            return context.GetGroup(AnimationMatcher.AllOf(AnimationMatcher.Destroyed));
        }
    }
}
