/*
 * Turns Appear intents on view entities into animation entities. Each view that has a view, an
 * animated view and an Appear intent gets an appear animation from the factory on its game object
 * and a render layer. An animation entity is then created that lists the linked game element and
 * the view itself. The intent is removed whether or not an animation was built, so a failed
 * request is logged once and not retried. Intents with other animation ids pass the trigger but
 * are filtered out and not removed here.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Appear
{
    public class DefaultAnimationAppearSystem : ReactiveSystemBase<ViewEntity>, IDefaultAnimationAppearSystem
    {
        private AnimationContext _animationContext;
        private GameContext _gameContext;
        private IGameplayAnimationFactory _animationFactory;

        public DefaultAnimationAppearSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext,
            [NotNull] GameContext gameContext)
            : base(viewContext ?? throw new ArgumentNullException(nameof(viewContext)))
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
            if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));

            _animationFactory = animationFactory;
            _animationContext = animationContext;
            _gameContext = gameContext;
        }

        protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
        {
            // The collector fires on any animation intent; the Appear check is done in Filter,
            // since an Entitas matcher tests component presence, not field values.
            return context.CreateCollector(ViewMatcher.AllOf(
                                                          ViewMatcher.AnimationIntent,
                                                          ViewMatcher.View,
                                                          ViewMatcher.AnimatedView)
                                                      .NoneOf(ViewMatcher.Destroyed));
        }

        protected override bool Filter(ViewEntity entity)
        {
            // Rechecks component presence, since the entity may change between collection and
            // Execute.
            return entity.hasView && entity.hasAnimatedView &&
                   entity.hasAnimationIntent && entity.animationIntent.animationId == AnimationId.Appear
                   && !entity.isDestroyed;
        }

        protected override void Execute(List<ViewEntity> entities)
        {
            int count = entities.Count;
            var animationFactory = _animationFactory;
            var animationContext = _animationContext;
            var gameContext = _gameContext;

            for (int i = 0; i < count; i++)
            {
                var entity = entities[i];
                var gameObject = entity.view.gameObject;
                // Default layer for views without a game element; views with one get the layer
                // mapped from their element type's layer type.
                var animationRenderLayer = "Gameplay - Animations";
                if (entity.hasGameElement)
                {
                    // Resolves the game entity from the id stored on the view, then its element
                    // type, layer type and finally the render layer name.
                    animationRenderLayer = gameContext.GetEntityWithId(entity.gameElement.gameElementId).GetElementType().GetLayerType().GetAnimationRenderLayerByLayerType();
                }
                var animatedView = entity.animatedView.value;
                if (animatedView != null)
                {
                    var animation = animationFactory.CreateAppearAnimation(
                        gameObject,
                        animatedView,
                        animationRenderLayer);
                    // Stays null for views without a game element, so the animation then lists no
                    // game entities.
                    int[] gameEntityIds = null;
                    if (entity.hasGameElement)
                    {
                        var gameElementId = entity.gameElement.gameElementId;
                        gameEntityIds = new[] { gameElementId };
                    }
                    // Passes the game element id list and the view's own id, so the animation
                    // entity refers back to both; the other arguments are the same for every
                    // appear animation.
                    animationContext.CreateEntity()
                        .AddAnimation(
                            AnimationId.Appear,
                            animation,
                            gameEntityIds,
                            true,
                            null,
                            new[] { entity.GetId() });
                }
                else
                {
                    LogError($"Animation view for entity {{{entity}}} not found.", "Execute");
                }

                // Removed in both branches, so each Appear request is handled once, even when the
                // animated view was missing.
                entity.RemoveAnimationIntent();
            }
        }
    }
}
