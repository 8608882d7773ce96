using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AccumulativeBonus
{
    /// <summary>
    /// Shows the lightning that AccumulativeBonusAccumulateSystem adds to the bonus meter: for each
    /// collected element carrying lightning, a bolt flies from its cell to the bonus panel, fades
    /// there, and the panel counts the amount.
    /// </summary>
    public class AccumulativeBonusAccumulateAnimationSystem : ReactiveSystemBase<GameEntity>,
        IAccumulativeBonusAccumulateAnimationSystem
    {
        private readonly IGameplayAnimationFactory _animationFactory;
        private readonly StateContext _stateContext;
        private readonly AnimationContext _animationContext;

        public AccumulativeBonusAccumulateAnimationSystem([NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext, [NotNull] StateContext stateContext,
            [NotNull] AnimationContext animationContext) :
            base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Collected, GameMatcher.LightningGenerate,
                GameMatcher.Position));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isCollected && entity.hasLightningGenerate && entity.hasPosition;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Only the lightning that the meter takes in is shown, so the states match the logic
            // system's.
            if (!_stateContext.IsGameStateOneOf(GameState.Playing, GameState.BoosterActivating, GameState.OutOfMoves))
                return;

            var animationFactory = _animationFactory;
            var animationContext = _animationContext;

            for (int i = 0, c = entities.Count; i < c; i++)
            {
                var entity = entities[i];
                var lightning = entity.lightningGenerate;
                var count = lightning.count * lightning.multiplier;
                if (count <= 0)
                    continue;

                // The fade is set up by the flight and runs once the bolt has arrived; the panel
                // counts the lightning at the same moment.
                var fade = animationFactory.CreateLightningFade();
                var fly = animationFactory.CreateLightningFlyToPanel(fade, entity.position.value);

                animationContext.CreateGameAnimation(AnimationId.LightningFlyToPanel, fly);
                animationContext.CreateGameAnimation(AnimationId.LightningFade,
                    animationFactory.CreateAnimationWaitForAnimation(fly, fade));
                animationContext.CreateGameAnimation(AnimationId.AccumulativeBonusAccumulateLightning,
                    animationFactory.CreateAccumulateBonus(fly, count));
            }
        }
    }
}
