using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// Effect on the field: its view is taken from the view factory when the effect is made, so it
    /// can be placed, turned and moved beforehand, and goes back to the factory once the effect has
    /// played.
    /// </summary>
    public class GameplayEffectAnimation : GameplayPlayAnimatedViewByAnimationIdBaseAnimation, IGameObjectContainer
    {
        public GameplayEffectAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameObject parent,
            [NotNull] IAsset effectAsset,
            AnimationId animationId,
            [NotNull] string animationName,
            Vector3 position,
            int variation = -1,
            string layer = null,
            int? sortingOrder = 0)
            : base(objectManager, gameplaySoundFactory, gameplayViewFactory, animationId, animationName, variation,
                layer, sortingOrder)
        {
            CreateView(parent, effectAsset, position);
        }

        public GameplayEffectAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameObject parent,
            [NotNull] IAsset effectAsset,
            AnimationId animationId,
            Vector3 position,
            int variation = -1,
            string layer = null,
            int? sortingOrder = 0)
            : base(objectManager, gameplaySoundFactory, gameplayViewFactory, animationId, variation, layer,
                sortingOrder)
        {
            CreateView(parent, effectAsset, position);
        }

        /// <summary>
        /// The effect of an element type, e.g. the shards of glass that loses health.
        /// </summary>
        public GameplayEffectAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameObject parent,
            ElementType elementType,
            AnimationId animationId,
            Vector3 position,
            int variation = -1,
            string layer = null,
            int? sortingOrder = 0)
            : this(objectManager, gameplayViewFactory, gameplaySoundFactory, parent,
                Asset.GameplayElementAnimationEffect(elementType), animationId, position, variation, layer,
                sortingOrder)
        {
        }

        /// <summary>
        /// Null keeps the scale the effect has.
        /// </summary>
        public void SetScale(Vector3? scale)
        {
            if (scale.HasValue)
                _animatedObject.localScale = scale.Value;
        }

        /// <summary>
        /// Euler angles of the effect; null keeps the rotation it has.
        /// </summary>
        public void SetRotation(Vector3? rotation)
        {
            if (rotation.HasValue)
                _animatedObject.rotation = rotation.Value;
        }

        /// <summary>
        /// The effect's view; null once the effect has given it back.
        /// </summary>
        public IGameObject GetGameObject() => _animatedObject;

        private void CreateView(IGameObject parent, IAsset effectAsset, Vector3 position)
        {
            var view = _gameplayViewFactory.GetAnimationView<IGameplayAnimatedView>(effectAsset, parent, position);
            SetAnimatedView(view, view.component);
            SetReleaseAfterPlay();
        }
    }
}
