/*
 * Builds collect animations for statuette heads that carry a goal collect intent. The group adds
 * the StatuetteHead component to the view element and intent requirements and leaves out
 * animation-locked elements. CreateDestroyAnimation passes the element's size, head direction and
 * goal index to the factory's statuette collect animation.
 */
using JetBrains.Annotations;
using Entitas;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class GoalStatuetteCollectAnimationSystem : BaseGoalElementCollectAnimationSystem, IStatuetteCollectAnimationSystem
    {
        public GoalStatuetteCollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) :
            base(animationFactory, gameContext, animationContext, viewContext, true)
        {
        }

        protected override IGroup<GameEntity> GetElementsGroup()
        {
            return _gameContext.GetGroup(GameMatcher.AllOf(
                                                         GameMatcher.ViewElement,
                                                         GameMatcher.GoalElementCollectAnimationIntent,
                                                         GameMatcher.StatuetteHead)
                                                     .NoneOf(GameMatcher.AnimationLocked));
        }

        protected override IAnimation CreateDestroyAnimation(IGameObject view, ViewEntity viewEntity, GameEntity element, out IAnimation gameElementLock)
        {
            // Turns the element's size into a Vector2Int; for example, width 2 and height 3 give
            // (2, 3).
            var size = new UnityEngine.Vector2Int(element.size.width, element.size.height);
            var direction = element.statuetteHead.direction;
            var goalIndex = element.goalElementCollectAnimationIntent.goalIndex;
            // Uses the view entity's own view rather than the view parameter, and hands the lock
            // animation back through gameElementLock.
            return _animationFactory.CreateStatuetteElementCollect(viewEntity.GetView(), size,
                direction, goalIndex, out gameElementLock);
        }
    }
}
