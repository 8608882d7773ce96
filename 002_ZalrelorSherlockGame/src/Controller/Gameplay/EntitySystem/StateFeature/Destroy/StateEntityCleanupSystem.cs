/*
 * Gives the base cleanup system its group: state entities marked Destroyed that lack
 * DestroyLocked, so a destroy mark waits while DestroyLocked remains.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Destroy
{
    using JetBrains.Annotations;
    using Common.Destroy;
    using Entitas;

    public class StateEntityCleanupSystem: EntityCleanupSystem<StateEntity>
    {
        public StateEntityCleanupSystem([NotNull] StateContext context)
            : base(context)
        {
        }

        protected override IGroup<StateEntity> GetDestroyGroup(IContext<StateEntity> context)
        {
            return context.GetGroup(StateMatcher.AllOf(StateMatcher.Destroyed).NoneOf(StateMatcher.DestroyLocked));
        }
    }
}
