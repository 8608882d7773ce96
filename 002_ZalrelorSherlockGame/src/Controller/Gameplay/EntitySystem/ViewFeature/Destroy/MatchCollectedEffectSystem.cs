/*
 * Plays the explode effect for crystals that were matched and collected. The system reacts to game
 * entities that have all of Crystal, Matched, Collected and ViewElement and lack
 * GoalElementCollectAnimationIntent. For each one it skips combo crystals and entities with no
 * view. For the rest it asks the animation factory for a matched effect on the view and stores
 * that effect on a new animation entity tagged MatchDestroyEffect. The constructor throws on any
 * null dependency, so the stored contexts and the factory are never null.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    /// <summary>
    /// Create animation for collected match (explode animation)
    /// </summary>
    public class MatchCollectedEffectSystem : ReactiveSystemBase<GameEntity>, IMatchCollectedEffectSystem
    {
        private ViewContext _viewContext;
        private AnimationContext _animationContext;
        private IGameplayAnimationFactory _gameplayAnimationFactory;

        public MatchCollectedEffectSystem(
            [NotNull] IGameplayAnimationFactory gameplayAnimationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext,
            [NotNull] AnimationContext animationContext) : base(
                gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (gameplayAnimationFactory == null)
                throw new ArgumentNullException(nameof(gameplayAnimationFactory));

            if (viewContext == null)
                throw new ArgumentNullException(nameof(viewContext));

            if (animationContext == null)
                throw new ArgumentNullException(nameof(animationContext));

            _gameplayAnimationFactory = gameplayAnimationFactory;
            _viewContext = viewContext;
            _animationContext = animationContext;
        }

        /// <summary>
        /// The collector picks up an entity when it enters the group of all four components without
        /// the goal collect intent.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher
                .AllOf(GameMatcher.Crystal,
                    GameMatcher.Matched,
                    GameMatcher.Collected,
                    GameMatcher.ViewElement)
                .NoneOf(GameMatcher.GoalElementCollectAnimationIntent));
        }

        /// <summary>
        /// Entities can change between collection and Execute, so the matcher's conditions are
        /// checked again here. The check also requires the view element to be created, which the
        /// matcher cannot express.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            return entity.isCrystal
                   && entity.hasMatched
                   && entity.isCollected
                   && entity.hasViewElement
                   && entity.viewElement.isCreated
                   && !entity.hasGoalElementCollectAnimationIntent;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (var i = 0; i < entities.Count; i++)
            {
                var entity = entities[i];
                if (entity.hasMatchedCombo)
                    // super crystal have custom destroy effect.
                    continue;

                // GetView can return null, and such an entity gets no effect.
                var view = entity.GetView(_viewContext);
                if (view == null)
                    continue;

                var animation = _gameplayAnimationFactory.CreateCrystalMatchedEffect(view);

                // Each effect goes on its own fresh animation entity, and nothing in this system
                // removes it.
                _animationContext.CreateEntity().AddAnimation(AnimationId.MatchDestroyEffect, animation);
            }
        }
    }
}
