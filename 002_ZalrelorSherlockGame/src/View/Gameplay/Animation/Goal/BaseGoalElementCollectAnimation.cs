/*
 * Moves a collected goal element out of the playfield into a UI animation container and lets a
 * subclass supply the flight animation. When that animation ends, the element is hidden and the
 * goal view plays its update animation. Callers construct the object with the shared services,
 * then must call SetupComplete with the container, goal view and element before it executes.
 * Disposal puts the element back on the Playworld layer so it does not stay on the foreground
 * layer.
 */
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Goal
{
    /// <summary>
    /// Subclasses implement CreateGoalCollectAnimation; it can use _elementView and _goalView
    /// because setup stores them before execution.
    /// </summary>
    public abstract class BaseGoalElementCollectAnimation : global::Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        protected const float ELEMENT_TAKEOFF_TIME_SECONDS = 0.15f;
        protected const float ELEMENT_TRAVEL_SPEED = 15;

        protected IUIGoalRenderer _goalView;
        protected IGameObject _elementView;
        protected IObjectManager _objectManager;
        protected IGameplayAnimationFactory _animationFactory;
        protected IGameplaySoundFactory _gameplaySoundFactory;
        private IGameObject _uiAnimationContainer;

        /// <summary>
        /// All three services are required; a null one throws ArgumentNullException before any
        /// field is assigned.
        /// </summary>
        public BaseGoalElementCollectAnimation([NotNull] IObjectManager objectManager, [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory)
        {
            if (objectManager == null)
            {
                throw new ArgumentNullException(nameof(objectManager));
            }

            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }

            if (gameplaySoundFactory == null)
            {
                throw new ArgumentNullException(nameof(gameplaySoundFactory));
            }

            _objectManager = objectManager;
            _animationFactory = animationFactory;
            _gameplaySoundFactory = gameplaySoundFactory;
        }

        /// <summary>
        /// Stores the per-run views and only then marks the base animation as set up. Each argument
        /// is checked first, so a failed call leaves setup incomplete.
        /// </summary>
        protected void SetupComplete([NotNull] IGameObject uiAnimationContainer, [NotNull] IUIGoalRenderer goalView, [NotNull] IGameObject elementView)
        {
            if (uiAnimationContainer == null)
            {
                throw new ArgumentNullException(nameof(uiAnimationContainer));
            }

            if (goalView == null)
            {
                throw new ArgumentNullException(nameof(goalView));
            }

            if (elementView == null)
            {
                throw new ArgumentNullException(nameof(elementView));
            }

            _uiAnimationContainer = uiAnimationContainer;
            _goalView = goalView;
            _elementView = elementView;

            SetupComplete();
        }

        protected override void WillDispose()
        {
            base.WillDispose();

            _animationFactory = null;
            _objectManager = null;
            _gameplaySoundFactory = null;
            _uiAnimationContainer = null;

            _goalView = null;
            // The element is still null if disposal happens before setup, so its layer is restored
            // only when one was stored.
            if (_elementView != null)
            {
                _elementView.layer = (int)Layer.Playworld;
            }
            _elementView = null;
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // Layer and parent change before the child animation is created, so the subclass
            // builds its tween against an element already inside the UI container.
            SetupElementView();

            var animation = CreateGoalCollectAnimation();
            ExecuteChildTask(animation, OnElementTravelComplete);
        }

        protected abstract IAnimation CreateGoalCollectAnimation();

        protected virtual void SetupElementView()
        {
            // Moves the element onto the UI rendering layer and into the UI animation sorting
            // group, at order 2, for the flight. WillDispose reverts the layer.
            _elementView.layer = (int)Layer.ForegroundWhite;
            _objectManager.SetParent(_elementView, _uiAnimationContainer);
            _objectManager.SetSortingGroup(_elementView, "UI - Elements - Animations", 2);
        }

        private void OnElementTravelComplete(global::Zalrelor.UnityCoreLib.Task.ITaskResult<global::Zalrelor.UnityCoreLib.Task.ITask<object>, object> res)
        {
            // The callback can arrive after the animation was interrupted or disposed, when the
            // views are already gone. In that case nothing more must run.
            if (!isWorkingPhase)
            {
                return;
            }

            // The element may have been destroyed during the flight. Hiding is then skipped, but
            // the goal view still updates and the animation succeeds.
            if (!_elementView.IsGameObjectDestroyed())
            {
                _elementView.GetGameObject().SetActive(false);
            }

            _goalView.PlayUpdateAnimation();

            Succeed();
        }

        /// <summary>
        /// Gives subclasses a fresh DOTween sequence for composing their flight tween.
        /// </summary>
        protected Sequence CreateSequence()
        {
            return DOTween.Sequence();
        }
    }
}
