/*
 * Starts the match-destroy effect for matched crystals. The reactive system collects game entities
 * that have a view element, a collect intent, a match and the crystal flag. It skips those that
 * are animation locked or carry a goal collect intent, which the goal collect systems' groups
 * require. For each entity it builds a matched collect animation from the entity's view and
 * creates a MatchDestroyEffect animation entity listing the entity's id. The collect intent is
 * cleared afterwards even when no view was found, so the entity is not handled again.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class MatchCollectAnimationSystem : ReactiveSystemBase<GameEntity>, IMatchCollectAnimationSystem
    {
        private IGameplayAnimationFactory _animationFactory;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;

        public MatchCollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
            if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

            _animationFactory = animationFactory;
            _animationContext = animationContext;
            _viewContext = viewContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(
                GameMatcher.AllOf(
                              GameMatcher.ViewElement,
                              GameMatcher.CollectAnimationIntent,
                              GameMatcher.Matched,
                              GameMatcher.Crystal
                          )
                          .NoneOf(GameMatcher.AnimationLocked, GameMatcher.GoalElementCollectAnimationIntent)
            );
        }

        protected override bool Filter(GameEntity entity)
        {
            // Mirrors the trigger, so an entity that changed between collection and Execute is
            // skipped.
            return entity.hasViewElement &&
                   entity.isCollectAnimationIntent &&
                   entity.hasMatched &&
                   entity.isCrystal &&
                   !entity.isAnimationLocked &&
                   !entity.hasGoalElementCollectAnimationIntent;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                HandleEntity(entities[i]);
            }
        }

        /// <summary>
        /// The optional connected entity adds a second id to the animation. Example: entity 12
        /// alone gives [12], and with connected entity 13 it gives [12, 13].
        /// </summary>
        private void HandleEntity(GameEntity entity, GameEntity connected = null)
        {
            var view = entity.GetView(_viewContext, "HandleEntity");
            if (view != null)
            {
                var animation = _animationFactory.CreateMatchedCollect(view);
                var ids = connected == null
                    ? new[] { entity.GetId() }
                    : new[] { entity.GetId(), connected.GetId() };
                // The ids go in the third argument, the same position the appear system uses for
                // its game element ids; saveToState is set by name.
                _animationContext.CreateEntity().AddAnimation(
                    AnimationId.MatchDestroyEffect,
                    animation,
                    ids,
                    saveToState: true);
            }

            // Cleared even when the view lookup failed, so a missing view does not leave the
            // intent pending.
            entity.isCollectAnimationIntent = false;
        }
    }
}
