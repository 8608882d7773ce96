/*
 * Answers a goal collect by updating the goal's UI instead of playing a destroy animation. It
 * matches elements that have a view element and a collect intent and are not animation locked.
 * HandleGoalElementCollect looks up the goal renderer for the intent's goal index through the UI
 * controller and plays its update animation. CreateDestroyAnimation only logs an error if called,
 * and this system passes false as the base's last constructor argument where the other collect
 * systems pass true.
 */
using System;
using JetBrains.Annotations;
using Entitas;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class DefaultGoalElementCollectAnimationSystem : BaseGoalElementCollectAnimationSystem, IDefaultGoalElementCollectAnimationSystem
    {
        private IUIController _uiController;

        public DefaultGoalElementCollectAnimationSystem(
            [NotNull] IUIController uiController,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) :
            base(animationFactory, gameContext, animationContext, viewContext, false)
        {
            // Handed to the animation factory to locate goal renderers.
            _uiController = uiController ?? throw new ArgumentNullException(nameof(uiController));
        }

        protected override IGroup<GameEntity> GetElementsGroup()
        {
            // Unlike GoalElementCollectAnimationSystem, this group does not require MainLayer, so
            // elements on any layer match.
            return _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.ViewElement, GameMatcher.GoalElementCollectAnimationIntent)
                                                     .NoneOf(GameMatcher.AnimationLocked));
        }

        protected override IAnimation CreateDestroyAnimation(IGameObject view, ViewEntity viewEntity, GameEntity element, out IAnimation gameElementLock)
        {
            // not used
            LogUtil.Error("CreateDestroyAnimation should not be called", "DefaultGoalElementCollectAnimationSystem", "CreateDestroyAnimation");
            // Returns no animation and no lock animation, so a caller gets nulls rather than an
            // exception.
            gameElementLock = null;
            return null;
        }

        protected override void HandleGoalElementCollect(IGameObject view, ViewEntity viewEntity, GameEntity element)
        {
            // Picks which goal's renderer gets the update animation.
            var goalIndex = element.goalElementCollectAnimationIntent.goalIndex;

            IUIGoalRenderer goal = null;
            try
            {
                goal = _animationFactory.GetGoalView(_uiController, goalIndex);
            }
            catch (Exception ex)
            {
                // A failed lookup is logged and swallowed; goal stays null and nothing plays.
                LogUtil.Error("Exception during get IUIGoalRenderer : " + ex, "DefaultGoalElementCollectAnimationSystem", "HandleGoalElementCollect");
            }

            if (goal != null)
            {
                // Reached only when a renderer was found.
                goal.PlayUpdateAnimation();
            }
        }
    }
}
