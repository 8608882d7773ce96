/*
 * Builds the goal collect animation for main-layer elements. Its group takes elements with a view
 * element, the MainLayer flag and a goal collect intent that are not animation locked.
 * CreateDestroyAnimation asks the factory for a goal element collect animation aimed at the
 * intent's goal index.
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
    public class GoalElementCollectAnimationSystem : BaseGoalElementCollectAnimationSystem, IGoalElementCollectAnimationSystem
    {
        public GoalElementCollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) :
            base(animationFactory, gameContext, animationContext, viewContext, true)
        {
        }

        protected override IGroup<GameEntity> GetElementsGroup()
        {
            // Elements without MainLayer never match this group, and neither do elements that are
            // animation locked.
            return _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.ViewElement, GameMatcher.MainLayer, GameMatcher.GoalElementCollectAnimationIntent)
                                                     .NoneOf(GameMatcher.AnimationLocked));
        }

        protected override IAnimation CreateDestroyAnimation(IGameObject view, ViewEntity viewEntity, GameEntity element, out IAnimation gameElementLock)
        {
            // The factory also returns a second animation through gameElementLock, which is passed
            // back to the caller unchanged.
            return _animationFactory.CreateGoalElementCollect(view, element.goalElementCollectAnimationIntent.goalIndex, out gameElementLock);
        }
    }
}
