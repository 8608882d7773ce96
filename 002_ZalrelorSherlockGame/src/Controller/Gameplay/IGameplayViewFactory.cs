/*
 * Hands out element views and animation views, each placed under a parent at a given position,
 * with a matching release method for each kind. Setup supplies the object pool, which
 * gameObjectPool reads back. GetAnimationView is generic over the animated view type, limited to
 * classes implementing IGameplayAnimatedView.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Support.Pool;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameplayViewFactory : IFactory
    {
        IGameObjectPool gameObjectPool { get; }

        void Setup([NotNull] IGameObjectPool value);

        IGameObject GetElementView([NotNull] IAsset asset, [NotNull] IGameObject parent, Vector3 position);

        IGameObject<TAnimatedView> GetAnimationView<TAnimatedView>(
            [NotNull] IAsset asset, [NotNull] IGameObject parent,
            Vector3 position)
            where TAnimatedView : class, IGameplayAnimatedView;

        void ReleaseElementView([NotNull] IGameObject elementView);

        void ReleaseAnimationView([NotNull] IGameObject animationView);
    }
}
