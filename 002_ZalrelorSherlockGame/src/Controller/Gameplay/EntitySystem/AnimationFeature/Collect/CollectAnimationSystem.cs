/*
 * Shared base for reactive systems that turn a game element's collect intent into a destroy
 * animation. Subclasses choose the trigger and call HandleEntity for each element. HandleEntity
 * asks the animation factory for a collect animation built from the element's view and element
 * type, then attaches it to a new animation entity.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public abstract class CollectAnimationSystem : ReactiveSystemBase<GameEntity>
    {
        private IGameplayAnimationFactory _animationFactory;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;

        protected CollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext): base(gameContext ?? throw new ArgumentNullException(nameof(gameContext))) {
	        if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
	        if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
	        if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

	        _animationFactory = animationFactory;
	        _animationContext = animationContext;
	        _viewContext = viewContext;
        }

        /// <summary>
        /// connected is an optional second game entity whose id joins the animation. For example,
        /// the main-layer element under a cover gives the ids {cover, element} instead of {cover}.
        /// </summary>
        protected void HandleEntity(GameEntity entity, GameEntity connected = null)
        {
	        var view = entity.GetView(_viewContext);
	        if (view != null)
	        {
		        var type = entity.GetElementType();
		        var animation = _animationFactory.CreateCollect(view, type);
		        // A null animation from the factory means nothing is registered, but the intent is
		        // still cleared below.
		        if (animation != null)
                {
                    var ids = connected == null
                        ? new[] {entity.GetId()}
                        : new[] {entity.GetId(), connected.GetId()};

			        _animationContext.CreateEntity()
				        .AddAnimation(AnimationId.Destroy, animation, ids, true);
		        }
	        }

	        // The intent is cleared in every case, including a missing view or a null animation,
	        // so it never outlives this call.
	        entity.isCollectAnimationIntent = false;
        }
    }
}
