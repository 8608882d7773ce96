/*
 * Starts the visuals when a hammer or explosive booster is applied to a board entity. It reacts to
 * game entities newly added to either of two groups. Each group requires the booster flag and a
 * position, and excludes destroyed entities. For each entity it builds an apply animation and an
 * effect animation at that position. Three entries are then registered in the animation context:
 * the apply animation, the effect tied to the apply animation's event, and a wait for that event
 * bound to the target entity's id.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Booster
{
    using GameEntities = List<GameEntity>;

    public class ApplyBoosterAnimationSystem : ReactiveSystem<GameEntity>, IApplyBoosterAnimationSystem
    {
        /// <summary>
        /// The effect start and the target's wait both key on this single event name, which keeps
        /// them in step.
        /// </summary>
        private const string APPLY_ANIMATION_EVENT = "Hit";

        private AnimationContext _animationContext;
        private IGameplayAnimationFactory _animationFactory;

        public ApplyBoosterAnimationSystem([NotNull] IGameplayAnimationFactory animationFactory,
                                           [NotNull] GameContext gameContext,
                                           [NotNull] AnimationContext animationContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));

            _animationFactory = animationFactory;
            _animationContext = animationContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Both groups feed one collector on Added, so an entity entering both groups in the
            // same frame is still collected once.
            return new Collector<GameEntity>(new[]
                                             {
                                                 GetGroup(context, GameMatcher.ApplyBoosterHammer),
                                                 GetGroup(context, GameMatcher.ApplyBoosterExplosive),
                                             },
                                             new[] { GroupEvent.Added, GroupEvent.Added });
        }

        protected override bool Filter(GameEntity entity)
        {
            // Filter rechecks the flags because one may have been removed, or the entity
            // destroyed, after collection.
            return (entity.isApplyBoosterHammer || entity.isApplyBoosterExplosive) && !entity.isDestroyed;
        }

        protected override void Execute(GameEntities entities)
        {
            var factory = _animationFactory;
            var totalLength = entities.Count;
            for (var i = 0; i < totalLength; ++i)
            {
                var entity = entities[i];
                var position = entity.position.value;
                // The hammer branch wins when both flags are set; otherwise Filter guarantees the
                // entity is explosive.
                if (entity.isApplyBoosterHammer)
                {
                    var applyAnimation = factory.CreateApplyBoosterHammer(position);
                    var effectAnimation = factory.CreateApplyBoosterHammerEffect(position);
                    CreateBoosterAnimations(AnimationId.BoosterHammerApply, applyAnimation,
                                            AnimationId.HammerApplyEffect,
                                            effectAnimation, entity);
                }
                else
                {
                    var applyAnimation = factory.CreateApplyBoosterExplosive(position);
                    var effectAnimation =
                        factory.CreateRadialDetonationEffect(position);
                    CreateBoosterAnimations(AnimationId.BoosterExplosiveApply, applyAnimation,
                                            AnimationId.BoosterExplosive,
                                            effectAnimation, entity);
                }
            }
        }

        /// <summary>
        /// Position is required because Execute reads entity.position for every collected entity.
        /// </summary>
        private IGroup<GameEntity> GetGroup([NotNull] IContext<GameEntity> context, [NotNull] IMatcher<GameEntity> matcher)
        {
            return context.GetGroup(GameMatcher.AllOf(matcher, GameMatcher.Position)
                                        .NoneOf(GameMatcher.Destroyed));
        }

        private void CreateBoosterAnimations(AnimationId applyAnimationId, IGameplayAnimatedViewAnimation applyAnimation,
                                             AnimationId effectId, IAnimation effectAnimation, GameEntity target)
        {
            _animationContext.CreateGameAnimation(applyAnimationId, applyAnimation);

            // The effect is wrapped so that it starts on the apply animation's event rather than
            // immediately.
            var applyWithEffectAnimation =
                _animationFactory.CreateAnimationForEvent(applyAnimation, APPLY_ANIMATION_EVENT, effectAnimation);
            _animationContext.CreateGameAnimation(effectId, applyWithEffectAnimation);

            var cellHitAnimation = _animationFactory
               .CreateWaitForEvent(applyAnimation, APPLY_ANIMATION_EVENT);
            // The apply id is registered again, this time with the target's id. For a hammer this
            // yields BoosterHammerApply, HammerApplyEffect and a second BoosterHammerApply entry
            // tied to the hit cell.
            _animationContext.CreateGameAnimation(applyAnimationId, cellHitAnimation, target.GetId());
        }
    }
}
