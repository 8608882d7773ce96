/*
 * Base for reactive systems that play a lose-health animation on a game element. Subclasses choose
 * which elements trigger and call HandleEntity. HandleEntity asks the factory for an animation
 * from the element's view, element type and the intent's healthLeft, and attaches it to a new
 * animation entity. If more health steps remain, the intent is replaced with healthLeft minus one;
 * otherwise it is removed.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health
{
    public abstract class LoseHealthAnimationSystem : ReactiveSystemBase<GameEntity>
    {
        private IGameplayAnimationFactory _animationFactory;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;

        protected LoseHealthAnimationSystem(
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

        /// <summary>
        /// The entity must carry a lose-health intent, and a health component whenever the factory
        /// returns an animation.
        /// </summary>
        protected void HandleEntity(GameEntity entity, GameEntity connected = null)
        {
            var view = entity.GetView(_viewContext);
            // If the view is missing, nothing happens and the intent is left in place.
            if (view != null)
            {
                var type = entity.GetElementType();
                var healthLeft = entity.loseHealthAnimationIntent.healthLeft;
                var animation = _animationFactory.CreateLoseHealth(view, type, healthLeft);

                var keepIntent = false;
                if (animation != null)
                {
                    var ids = connected == null
                        ? new[] {entity.GetId()}
                        : new[] {entity.GetId(), connected.GetId()};

                    _animationContext.CreateEntity()
                        .AddAnimation(AnimationId.LoseHealth, animation, ids, true);

                    // The intent is kept only while steps remain above the current health. For
                    // example, with healthLeft 2 and health 1 the intent becomes 1; on the next
                    // pass, healthLeft 1 leads to removal. With health equal to healthLeft, the
                    // intent is removed at once.
                    if (healthLeft > 1 && entity.health.value < healthLeft)
                    {
                        keepIntent = true;
                        entity.ReplaceLoseHealthAnimationIntent(healthLeft - 1);
                    }
                }

                // A null animation also leads here, so the intent is removed even though nothing
                // was played.
                if (!keepIntent)
                {
                    entity.RemoveLoseHealthAnimationIntent();
                }
            }
        }
    }
}
