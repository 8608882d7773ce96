/*
 * Computes a view state from the linked game entity and stores it on the view entity as
 * GameElementViewState. The collector watches two groups: entities newly flagged for update that
 * have no state yet, and entities explicitly asked to regenerate. Both feed the same Execute,
 * which clears the regenerate flag. It leaves the update flag for the system that applies the
 * state.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    public class GenerateGameElementViewStateSystem : ReactiveSystem<ViewEntity>, IGenerateGameElementViewStateSystem
    {
        private GameContext _gameContext;

        public GenerateGameElementViewStateSystem([NotNull] ViewContext viewContext, [NotNull] GameContext gameContext)
            : base(viewContext ?? throw new ArgumentNullException(nameof(viewContext)))
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            _gameContext = gameContext;
        }

        protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
        {
            // One collector spans both groups, with Added as the event for each. An entity that
            // enters both groups is therefore gathered into a single collection.
            return new Collector<ViewEntity>(
                new[]
                {
                    context.GetGroup(
                        ViewMatcher.AllOf(ViewMatcher.GameElement,
                                ViewMatcher.UpdateGameElementViewStateIntent)
                            .NoneOf(ViewMatcher.Destroyed, ViewMatcher.GameElementViewState)),
                    context.GetGroup(
                        ViewMatcher.AllOf(ViewMatcher.GameElement, ViewMatcher.GameElementViewStateGenerateIntent)
                            .NoneOf(ViewMatcher.Destroyed))
                }, new[] {GroupEvent.Added, GroupEvent.Added});
        }

        protected override bool Filter(ViewEntity entity)
        {
            return entity.hasGameElement
                   && ((entity.isUpdateGameElementViewStateIntent
                        && !entity.hasGameElementViewState)
                       || entity.isGameElementViewStateGenerateIntent)
                   && !entity.isDestroyed;
        }

        protected override void Execute(List<ViewEntity> entities)
        {
            var gameContext = _gameContext;
            for (int i = 0, iCount = entities.Count; i < iCount; i++)
            {
                var viewEntity = entities[i];
                var state = gameContext.GetEntityWithId(viewEntity.gameElement.gameElementId)
                    .GameElementViewState();
                // Replace is used instead of Add because regeneration runs on entities that
                // already hold a state.
                viewEntity.ReplaceGameElementViewState(state);
                // Clearing the regenerate flag lets a later request re-enter the group and trigger
                // again.
                viewEntity.isGameElementViewStateGenerateIntent = false;
            }
        }
    }
}
