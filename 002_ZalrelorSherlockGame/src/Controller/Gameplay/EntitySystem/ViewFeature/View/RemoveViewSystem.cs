/*
 * Releases the visual objects of view entities. When an entity with View becomes destroyed and is
 * not locked for removal or animation, its object is unlinked from the object manager and returned
 * to the factory. The View component is then removed. At teardown, every entity that still has a
 * View gets the same release but keeps its View component.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    public class RemoveViewSystem : RemoveSystemBase<ViewEntity>, IRemoveViewSystem
    {
        [NotNull]
        private readonly IObjectManager _objectManager;
        [NotNull]
        private readonly IGameplayViewFactory _gameplayViewFactory;

        public RemoveViewSystem(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] ViewContext viewContext)
            : base(viewContext ?? throw new ArgumentNullException(nameof(viewContext)), ViewMatcher.View)
        {
            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
            _gameplayViewFactory =
                gameplayViewFactory ?? throw new ArgumentNullException(nameof(gameplayViewFactory));
        }

        protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
        {
            // Locks only postpone removal. Once RemoveViewLocked or AnimationLocked is removed
            // from a destroyed entity, it enters the group and is collected.
            return context.CreateCollector<ViewEntity>(
                ViewMatcher.AllOf(ViewMatcher.View, ViewMatcher.Destroyed)
                    .NoneOf(ViewMatcher.RemoveViewLocked, ViewMatcher.AnimationLocked));
        }

        protected override bool Filter(ViewEntity entity)
        {
            return entity.isDestroyed && entity.hasView && !entity.isRemoveViewLocked && !entity.isAnimationLocked;
        }

        protected override void Execute(List<ViewEntity> entities)
        {
            // The release runs before RemoveView because DoExecute reads the object from the View
            // component.
            base.Execute(entities);

            var entitiesCount = entities.Count;
            for (var i = 0; i < entitiesCount; ++i)
            {
                var viewEntity = entities[i];
                viewEntity.RemoveView();
            }
        }

        protected override void DoExecute(IReadOnlyList<ViewEntity> entities)
        {
            var objectManager = _objectManager;
            var count = entities.Count;
            var factory = _gameplayViewFactory;
            for (var i = 0; i < count; ++i)
            {
                var viewEntity = entities[i];
                var entityView = viewEntity.view.gameObject;
                // A View whose object is null is skipped, but Execute still removes its View
                // component.
                if (entityView != null)
                {
                    objectManager.SafeUnlink(entityView);
                    factory.ReleaseElementView(entityView);
                }
            }
        }
    }
}
