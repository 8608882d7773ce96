/*
 * Applies the computed view state to the element's view component. It collects view entities that
 * have a game-element view, a view state and the update intent, and that are neither destroyed nor
 * animation-locked. For each one it calls SetState with the stored state and then clears the
 * intent, so the state is applied once per request.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    public class UpdateGameElementViewSystem : ReactiveSystem<ViewEntity>, IUpdateGameElementViewSystem
    {
        public UpdateGameElementViewSystem([NotNull] ViewContext context) : base(context ??
                                                                                 throw new ArgumentNullException(
                                                                                     nameof(context)))
        {
        }

        protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
        {
            // The update intent is cleared only here. An entity that is still animation-locked
            // therefore keeps its request and is collected once the lock is removed.
            return context.CreateCollector<ViewEntity>(
                ViewMatcher.AllOf(ViewMatcher.GameElementView,
                        ViewMatcher.GameElementViewState,
                        ViewMatcher.UpdateGameElementViewStateIntent)
                    .NoneOf(ViewMatcher.Destroyed, ViewMatcher.AnimationLocked));
        }

        protected override bool Filter(ViewEntity entity)
        {
            return entity.hasGameElementView && entity.hasGameElementViewState
                                             && entity.isUpdateGameElementViewStateIntent
                                             && !entity.isDestroyed && !entity.isAnimationLocked;
        }

        protected override void Execute(List<ViewEntity> entities)
        {
            var entitiesCount = entities.Count;
            for (var i = 0; i < entitiesCount; ++i)
            {
                var viewEntity = entities[i];
                var gameElementView = viewEntity.gameElementView.view;
                var state = viewEntity.gameElementViewState.state;
                gameElementView.SetState(state);
                // Clearing the flag lets a later request re-enter the group, and the view state
                // component stays in place.
                viewEntity.isUpdateGameElementViewStateIntent = false;
            }
        }
    }
}
