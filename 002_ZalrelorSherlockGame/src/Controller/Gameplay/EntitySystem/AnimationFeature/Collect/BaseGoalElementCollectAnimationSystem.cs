/*
 * Turns goal elements chosen by a subclass into destroy animations on each Execute call. A
 * subclass supplies the group of elements and builds the destroy animation. The base walks a
 * snapshot of that group and looks up each element's view. It then registers two animations in the
 * animation context: a lock keyed by the game element id, and the view animation keyed by the view
 * entity id. Each element it visits loses its goal-element collect intent, and also its generic
 * collect intent when the constructor flag is set.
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
    public abstract class BaseGoalElementCollectAnimationSystem :
        SystemBase, IBaseGoalElementCollectAnimationSystem
    {
        protected IGameplayAnimationFactory _animationFactory;
        protected GameContext _gameContext;
        protected AnimationContext _animationContext;
        protected ViewContext _viewContext;
        protected IGroup<GameEntity> _collected;
        /// <summary>
        /// This list is reused as a snapshot, so the loop can change components on group members
        /// while iterating over them. It is cleared at the end of Execute.
        /// </summary>
        protected List<GameEntity> _collectedBuffer;
        /// <summary>
        /// When true, Execute also clears the generic collect intent on every element it visits,
        /// not only the goal-element intent.
        /// </summary>
        private bool _isRemoveCollectAnimationIntent;

        public BaseGoalElementCollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext,
            bool isRemoveCollectAnimationIntent)
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
            if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

            _animationFactory = animationFactory;
            _animationContext = animationContext;
            _gameContext = gameContext;
            _viewContext = viewContext;
            _isRemoveCollectAnimationIntent = isRemoveCollectAnimationIntent;

            // GetElementsGroup is abstract and is called from this base constructor. Overrides
            // therefore run before the subclass constructor body and cannot rely on fields that
            // body sets.
            SetupCollected();
        }

        public void Execute()
        {
            var collectedElements = _collected.GetEntities(_collectedBuffer);
            for (int i = 0, count = collectedElements.Count; i < count; i++)
            {
                var element = collectedElements[i];

                // Elements whose view is not created yet are skipped with their intents left in
                // place, so they are visited again on a later Execute.
                if (!element.viewElement.isCreated) continue;
                var viewEntity = element.GetViewEntity(_viewContext, "Execute");
                var view = viewEntity?.GetView();
                if (view != null)
                {
                    HandleGoalElementCollect(view, viewEntity, element);
                }

                // This is reached whether or not a view was found. An element with a created view
                // element but no view therefore loses its intent without any animation.
                element.RemoveGoalElementCollectAnimationIntent();
                if (_isRemoveCollectAnimationIntent)
                    element.isCollectAnimationIntent = false;
            }

            _collectedBuffer.Clear();
        }

        protected abstract IGroup<GameEntity> GetElementsGroup();

        protected virtual void HandleGoalElementCollect(
            IGameObject view,
            ViewEntity viewEntity,
            GameEntity element)
        {
            // The subclass returns the view animation and, through the out parameter, a lock
            // animation that is held on the game element.
            var destroyAnimation = CreateDestroyAnimation(view, viewEntity, element,
                out var gameElementLock);

            _animationContext.CreateGameAnimation(AnimationId.Destroy, gameElementLock,
                element.GetId());

            _animationContext.CreateViewAnimation(AnimationId.Destroy, destroyAnimation,
                viewEntity.GetId());
        }

        protected abstract IAnimation CreateDestroyAnimation(IGameObject view,
            ViewEntity viewEntity,
            GameEntity element,
            out IAnimation gameElementLock);

        private void SetupCollected()
        {
            _collected = GetElementsGroup();
            _collectedBuffer = new List<GameEntity>();
        }
    }
}
