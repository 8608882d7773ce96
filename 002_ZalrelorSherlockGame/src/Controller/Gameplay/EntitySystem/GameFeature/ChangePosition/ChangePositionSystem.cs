/*
 * Applies pending ChangePositionIntent moves on game entities. The intent's target becomes the
 * entity's logical position at once, and when the entity has a view, a ChangePosition animation is
 * queued in the animation context to carry the view from the old field point to the new one. The
 * collector picks up non-destroyed entities that carry an intent, and Filter also requires a
 * position. Execute removes each intent after handling it. Moves flagged as through the edge get
 * four view points: the real source and target, plus the fake neighbor of each.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.ChangePosition
{
    public class ChangePositionSystem : ReactiveSystemBase<GameEntity>, IChangePositionSystem
    {
        private IGameplayAnimationFactory _animationFactory;
        private IFieldView _fieldView;

        private GameContext _gameContext;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;

        public ChangePositionSystem([NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IFieldView fieldView,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }

            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }

            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            if (viewContext == null)
            {
                throw new ArgumentNullException(nameof(viewContext));
            }

            _animationFactory = animationFactory;
            _fieldView = fieldView;

            _gameContext = gameContext;
            _animationContext = animationContext;
            _viewContext = viewContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.ChangePositionIntent)
                .NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity)
        {
            // Entities without a position keep their intent and are not moved.
            return entity.hasChangePositionIntent && entity.hasPosition && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var count = entities.Count;
            var animationFactory = _animationFactory;
            var animationContext = _animationContext;
            var gameContext = _gameContext;
            var viewContext = _viewContext;
            var fieldView = _fieldView;

            for (int i = 0; i < count; i++)
            {
                var entity = entities[i];
                var sourcePos = entity.position.value;
                var changePositionIntent = entity.changePositionIntent;
                var targetPos = changePositionIntent.targetPosition;
                var throughtTheEdge = changePositionIntent.throughTheEdge;
                // Both view points come from the position read before ReplacePosition below;
                // reading entity.position after the replace would give the target twice.
                var sourceViewPos = fieldView.FieldPointToView(sourcePos);
                var targetViewPos = fieldView.FieldPointToView(targetPos);

                // The logical position changes immediately whether or not a view exists, and the
                // animation only follows it visually.
                entity.ReplacePosition(targetPos);

                if (entity.isMainLayer)
                {
                    entity.MatchDemand(false);
                }

                var view = entity.GetView(viewContext);

                // Without a view nothing is animated, but the position is still replaced and the
                // intent is still removed.
                if (view != null)
                {
                    IAnimation focusOnAnimation;

                    if (throughtTheEdge)
                    {
                        // For an edge move, GetFakeNeighbor gives a second field point for each
                        // end, and converting those to view space supplies the extra two points
                        // the by-edge animation needs.
                        var sourceNeighborPos = sourcePos.GetFakeNeighbor(gameContext);
                        var targetNeighborPos = targetPos.GetFakeNeighbor(gameContext);

                        var sourceNeighborViewPos = fieldView.FieldPointToView(sourceNeighborPos);
                        var targetNeighborViewPos = fieldView.FieldPointToView(targetNeighborPos);

                        focusOnAnimation =
                            animationFactory.CreateDefaultChangePositionByEdge(view, sourceViewPos, targetViewPos,
                                sourceNeighborViewPos, targetNeighborViewPos);
                    }
                    else
                    {
                        focusOnAnimation = animationFactory.CreateDefaultChangePosition(view, sourceViewPos, targetViewPos);
                    }

                    // The animation entity carries this entity's id, linking the queued animation
                    // back to the moved element.
                    animationContext.CreateEntity().AddAnimation(AnimationId.ChangePosition, focusOnAnimation, new[] { entity.GetId() });
                }

                // Removing the intent lets a fresh intent added later trigger the collector again.
                entity.RemoveChangePositionIntent();
            }
        }
    }
}
