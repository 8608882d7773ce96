/*
 * Flags a view for a fresh view state when its game entity's health or colour changes. It collects
 * game entities that have a ViewElement and either health or colour, and that are not collected,
 * destroyed or animation-locked. On the linked view entity it sets both the regenerate and the
 * update intents, and the generate and apply systems react to those.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    public class RequestUpdateGameElementViewStateSystem : ReactiveSystemBase<GameEntity>,
        IRequestUpdateGameElementViewStateSystem
    {
        private ViewContext _viewContext;

        public RequestUpdateGameElementViewStateSystem(
            [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector<GameEntity>(
                GameMatcher.AllOf(GameMatcher.ViewElement)
                    .AnyOf(GameMatcher.Health, GameMatcher.Color)
                    .NoneOf(GameMatcher.Collected, GameMatcher.Destroyed, GameMatcher.AnimationLocked));
        }

        protected override bool Filter(GameEntity entity)
        {
            // Checking isCreated excludes links made before the visual object exists, while the
            // view entity still has no GameElementView.
            return entity.hasViewElement
                   && entity.viewElement.isCreated
                   && (entity.hasHealth || entity.hasColor)
                   && !entity.isCollected
                   && !entity.isDestroyed && !entity.isAnimationLocked;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var viewContext = _viewContext;
            var count = entities.Count;
            for (var i = 0; i < count; ++i)
            {
                var gameEntity = entities[i];
                var viewEntity = viewContext.GetEntityWithId(gameEntity.viewElement.viewElementId);
                // A created link whose view entity lacks GameElementView throws, which stops the
                // batch at that entity.
                if (viewEntity.hasGameElementView)
                {
                    // Both flags are needed. The regenerate flag makes a new state be computed
                    // even though one exists, and the update flag makes
                    // UpdateGameElementViewSystem apply it.
                    viewEntity.isGameElementViewStateGenerateIntent = true;
                    viewEntity.isUpdateGameElementViewStateIntent = true;
                }
                else
                {
                    throw new InvalidOperationException($"View not found for entity: {gameEntity}");
                }
            }
        }
    }
}
