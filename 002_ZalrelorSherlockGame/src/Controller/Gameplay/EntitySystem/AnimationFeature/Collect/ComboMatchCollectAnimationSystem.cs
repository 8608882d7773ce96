/*
 * Plays one combined animation for a combo match instead of a separate collect animation for each
 * piece. It reacts to game entities that carry a position and a combo intent. From the intent's
 * element ids, it gathers the views of elements that still hold a collect intent. The element at
 * the combo's position supplies the main view and the rest supply the other views, and the factory
 * builds a combo animation plus a lock from them. The lock is keyed by the combo entity and its
 * view entity, and the destroy animation by all element ids. The element collect intents are then
 * cleared, and every combo intent is removed whether or not an animation was made.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class ComboMatchCollectAnimationSystem :
        ReactiveSystemBase<GameEntity>, IComboMatchCollectAnimationSystem
    {
        private IGameplayAnimationFactory _animationFactory;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;
        private GameContext _gameContext;
        /// <summary>
        /// This list is reused across entities and refilled by GetCollectedElements, so its
        /// contents are only valid within one loop iteration.
        /// </summary>
        private System.Collections.Generic.List<IGameObject> _elementViews;

        public ComboMatchCollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));
            _viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
	        _gameContext = gameContext;
            _elementViews = new System.Collections.Generic.List<IGameObject>();
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Position, GameMatcher.ComboMatchCollectAnimationIntent));
        }

        protected override bool Filter(GameEntity entity)
        {
            // The components are checked again because the collector only records entities, and by
            // the time Execute runs a component may have been removed.
            return entity.hasPosition && entity.hasComboMatchCollectAnimationIntent;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
	        var gameContext = _gameContext;
	        var viewContext = _viewContext;
	        var animationContext = _animationContext;
	        var animationFactory = _animationFactory;
	        var elementViews = _elementViews;

	        for (int i = 0, count = entities.Count; i < count; i++)
            {
                var entity = entities[i];

                var elementIds = entity.comboMatchCollectAnimationIntent.elementIds;
                var viewEntity = entity.FindViewEntity(viewContext, "Execute");
                if (viewEntity != null)
                {
                    // GetCollectedElements resets both elementViews and mainView for each combo
                    // entity, so nothing carries over from the previous one.
                    GetCollectedElements(gameContext, viewContext, elementViews,
                        out var mainView,
                        entity.position.value, elementIds);

                    // Both a main view and at least one other view are required. For example, if
                    // no collected element sits at the combo position, mainView stays null; only a
                    // warning is logged and the element collect intents are left in place.
                    if (elementViews.Count > 0 && mainView != null)
                    {
	                    var destroyAnimation = animationFactory
		                    .CreateComboMatchCollect(mainView, elementViews, out var animationLock);

                        // The lock animation is keyed by the combo entity id, and the view entity
                        // id is passed as the last argument.
                        animationContext.CreateEntity().AddAnimation(AnimationId.Destroy,
                            animationLock, new[] {entity.GetId()}, true, null, new[] {viewEntity.GetId()});

                        // The destroy animation is keyed by every element id in the intent,
                        // including ids that had no entity or no view.
                        animationContext.CreateEntity().AddAnimation(AnimationId.Destroy,
                            destroyAnimation, elementIds, true);

                        // Clears the collect intents here so the generic collect systems do not
                        // animate these pieces as well.
                        for (int k = 0; k < elementIds.Length; k++)
                        {
                            var element = gameContext.GetEntityWithId(elementIds[k]);
                            if (element != null)
                            {
                                element.isCollectAnimationIntent = false;
                            }
                        }
                    }
                    else
                    {
                        LogWarn(
                            $"Required views not not found. Combo pos: {entity.position.value} main: {mainView} views:{elementViews}");
                    }
                }

                // The combo intent is removed in all cases, including a missing view entity, so
                // each combo intent is handled only once.
                entity.RemoveComboMatchCollectAnimationIntent();
            }
        }

        private void GetCollectedElements([NotNull] GameContext gameContext,
	        [NotNull] ViewContext viewContext,
	        [NotNull] List<IGameObject> elementViews,
	        out IGameObject mainView,
	        Component.Position comboPosition,
            int[] elementIds)
        {
            elementViews.Clear();
            mainView = null;

            // i holds the id count and j is the index.
            for (int i = elementIds.Length, j = 0; j < i; j++)
            {
                var element = gameContext.GetEntityWithId(elementIds[j]);
                // Only elements that still carry the collect intent are used; ids with no entity,
                // or without the intent, are skipped.
                if (element != null && element.isCollectAnimationIntent)
                {
                    // The collect intent is cleared by Execute once the combo animation is made.
                    
                    var view = element.GetView(viewContext);
                    if (view != null)
                    {
                        // If several collected elements share the combo position, the last one
                        // found becomes mainView.
                        if (element.position.value != comboPosition)
                        {
                            elementViews.Add(view);
                        }
                        else
                        {
                            mainView = view;
                        }
                    }
                    
                }
            }
        }
    }
}
