/*
 * Builds the tween that flies a collected element from its current position to the goal view's
 * update animation target, ending at the goal. Setup and the constructor only hand their arguments
 * to the inherited base, which holds the element and goal views, the timing constants and the
 * sequence factory; dispose and interrupt add nothing.
 */
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Goal
{
    public class GoalGoalElementCollectAnimation : BaseGoalElementCollectAnimation
    {
        public GoalGoalElementCollectAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory) : base(objectManager, animationFactory, gameplaySoundFactory)
        {
        }

        public void Setup(
            [NotNull] IGameObject uiAnimationContainer,
            [NotNull] IUIGoalRenderer goalView,
            [NotNull] IGameObject elementView)
        {
            this.SetupComplete(uiAnimationContainer, goalView, elementView);
        }

        protected override void DoManagedDispose()
        {
        }

        protected override void DoInterrupt()
        {
        }

        protected override IAnimation CreateGoalCollectAnimation()
        {
            var transform = this._elementView.GetGameObject().transform;
            var to = _goalView.updateAnimationTarget;
            // Flight time grows with distance so the speed stays constant: at 6 units with a speed
            // of 3, the flight lasts 2 seconds.
            var distance = (transform.position - to).magnitude;

            var takeOffSpeedUnitsPerSec = ELEMENT_TRAVEL_SPEED;
            var nextElemDuration = distance / takeOffSpeedUnitsPerSec;

            var takeOffHalfDuration = nextElemDuration / 2f;

            var seq = CreateSequence();
            // During takeoff the element grows to 1.2 while turning to 5 degrees, then to 10
            // degrees over the first half of the flight.
            seq.InsertScale(transform, 0f, 1.2f, ELEMENT_TAKEOFF_TIME_SECONDS);
            seq.InsertRotation(transform, 0f, 360f / 72f, ELEMENT_TAKEOFF_TIME_SECONDS);
            seq.InsertRotation(transform, ELEMENT_TAKEOFF_TIME_SECONDS, 360f / 36f, takeOffHalfDuration);

            // The second half ends exactly when the move ends, settling scale at 1.12 and rotation
            // back to 0.
            var start = ELEMENT_TAKEOFF_TIME_SECONDS + takeOffHalfDuration;
            seq.InsertScale(transform, start, 1.12f, takeOffHalfDuration);
            seq.InsertRotation(transform, start, 0f, takeOffHalfDuration);

            // The move waits for takeoff, then spans both halves of the flight.
            seq.InsertMove(transform, ELEMENT_TAKEOFF_TIME_SECONDS, to, nextElemDuration);

            return _animationFactory.CreateTweenAnimation(seq);
        }
    }
}
