/*
 * Removes view entities flagged Destroyed once they no longer hold a View component, by giving
 * that group to the shared EntityCleanupSystem base.
 */
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    public class ViewEntityCleanupSystem : EntityCleanupSystem<ViewEntity>
    {
        public ViewEntityCleanupSystem([NotNull] ViewContext viewContext) : base(viewContext)
        {
        }

        protected override IGroup<ViewEntity> GetDestroyGroup(IContext<ViewEntity> context)
        {
            return context.GetGroup(ViewMatcher.AllOf(ViewMatcher.Destroyed).NoneOf(ViewMatcher.View));
        }
    }
}
