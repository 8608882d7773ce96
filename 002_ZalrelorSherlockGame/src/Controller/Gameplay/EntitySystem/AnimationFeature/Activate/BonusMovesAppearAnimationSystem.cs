using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Activate
{
    /// <summary>
    /// Plays the turning animation of a combo built from a leftover move (the TurningBonus intent
    /// that ApplyBonusMovesSystem sets) once its view exists; bonus activation waits for it.
    /// </summary>
    public class BonusMovesAppearAnimationSystem : ReactiveSystemBase<GameEntity>, IBonusMovesAppearAnimationSystem
    {
        private readonly AnimationContext _animationContext;
        private readonly ViewContext _viewContext;
        private readonly IGameplayAnimationFactory _animationFactory;

        public BonusMovesAppearAnimationSystem([NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext, [NotNull] ViewContext viewContext,
            [NotNull] IGameplayAnimationFactory animationFactory) :
            base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));
            _viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.AnimationIntent, GameMatcher.ViewElement,
                GameMatcher.Position).NoneOf(GameMatcher.Destroyed));
        }

        /// <summary>
        /// An element whose view is not created yet is collected again when it is.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            return entity.hasAnimationIntent && entity.animationIntent.animationId == AnimationId.TurningBonus
                   && entity.hasViewElement && entity.viewElement.isCreated && entity.hasPosition
                   && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, c = entities.Count; i < c; i++)
            {
                var entity = entities[i];
                var view = entity.GetView(_viewContext);
                if (view != null)
                {
                    _animationContext.CreateGameAnimation(AnimationId.TurningBonus,
                        _animationFactory.CreateBonusMoveAppear(view, entity), entity.GetId());
                }
                else
                {
                    LogWarn($"View of {entity} not found.");
                }

                // Removed in both cases, so a missing view does not retrigger every frame.
                entity.RemoveAnimationIntent();
            }
        }
    }
}
