using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// Plays the animation of an AnimationId on a view that already is on the field, e.g. an
    /// element that appears, loses health or is destroyed.
    /// </summary>
    public class GameplayAnimatedViewAnimation : GameplayPlayAnimatedViewByAnimationIdBaseAnimation
    {
        /// <summary>
        /// The sorting group set for the animation is taken off the view once it is over.
        /// </summary>
        private bool _removeAfterComplete;

        /// <param name="healthLeft">Health left after a hit; it picks the variation of the
        /// animation, e.g. "LoseHealth_1". -1 plays the animation without a variation.</param>
        public GameplayAnimatedViewAnimation(
            [NotNull] IGameObject view,
            [NotNull] IGameplayAnimatedView animatedView,
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            AnimationId animationId,
            int healthLeft = -1,
            string layer = null,
            int? sortingOrder = 0,
            bool removeAfterComplete = false)
            : base(objectManager, gameplaySoundFactory, gameplayViewFactory, animationId, healthLeft, layer,
                sortingOrder)
        {
            SetAnimatedView(view, animatedView);
            _removeAfterComplete = removeAfterComplete;
        }

        public GameplayAnimatedViewAnimation(
            [NotNull] IGameObject view,
            [NotNull] IGameplayAnimatedView animatedView,
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            AnimationId animationId,
            [NotNull] string animationName,
            string layer = null,
            int? sortingOrder = 0,
            bool removeAfterComplete = false)
            : base(objectManager, gameplaySoundFactory, gameplayViewFactory, animationId, animationName, layer,
                sortingOrder)
        {
            SetAnimatedView(view, animatedView);
            _removeAfterComplete = removeAfterComplete;
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            var view = _animatedObject;
            if (_removeAfterComplete && view != null && !view.IsGameObjectDestroyed())
                _objectManager.RemoveSortingGroup(view);
        }
    }
}
