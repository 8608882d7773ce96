/*
 * Pairs each positioned field element with a new view entity. It collects game entities that are
 * field elements with a position and are not destroyed, not a space and without a ViewElement. For
 * each one it creates a view entity, stores each side's id on the other, and flags the view entity
 * so a view state is generated for it.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    public class AddViewGameEntitySystem : ReactiveSystem<GameEntity>, IAddViewGameEntitySystem
    {
        private ViewContext _viewContext;

        public AddViewGameEntitySystem([NotNull] GameContext gameContext, [NotNull] ViewContext viewContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector<GameEntity>(
                GameMatcher.AllOf(GameMatcher.FieldElement, GameMatcher.Position)
                    .NoneOf(GameMatcher.Destroyed, GameMatcher.ViewElement, GameMatcher.Space));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isFieldElement
                   && entity.hasPosition
                   && !entity.isDestroyed
                   && !entity.hasViewElement
                   && !entity.isSpace;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var entitiesCount = entities.Count;
            var viewContext = _viewContext;
            for (var i = 0; i < entitiesCount; ++i)
            {
                var gameEntity = entities[i];

                var viewEntity = viewContext.CreateEntity();
                // The created flag starts false and is set true only once the visual object
                // exists, so this link alone triggers no view state update requests. Adding
                // ViewElement also keeps the game entity out of this trigger from then on.
                gameEntity.AddViewElement(viewEntity.GetId(), false);
                viewEntity.AddGameElement(gameEntity.GetId());
                viewEntity.isUpdateGameElementViewStateIntent = true;
            }
        }
    }
}
