/*
 * Declares the controller that creates objects from prefabs once Setup supplies a resource
 * controller, object manager and path resolver. Instantiate overloads take a prefab as a Unity
 * object, a name or an asset, and return a component of the requested class type.
 * InstantiatePrefab overloads take a name, a GameObject or an asset, and return a game-object
 * wrapper, optionally typed by component.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Prefab
{
    public interface IPrefabController : IController
    {
        void Setup(
            [NotNull] IResourceController resourceController,
            [NotNull] IObjectManager objectManager,
            [NotNull] IPathResolver pathResolver);

        /// <summary>
        /// parentTransform is typed as object, so callers are not tied to one transform type.
        /// </summary>
        [NotNull]
        TComponentType Instantiate<TComponentType>(
            [NotNull] UnityEngine.Object prefab,
            [NotNull] object parentTransform)
            where TComponentType : class;

        [NotNull]
        TComponentType Instantiate<TComponentType>(
            [NotNull, NotEmpty] string prefabName,
            [NotNull] object parentTransform)
            where TComponentType : class;

        [NotNull]
        TComponentType Instantiate<TComponentType>(
            [NotNull] IAsset asset,
            [NotNull] object parentTransform)
            where TComponentType : class;

        /// <summary>
        /// Here name is marked NotEmpty but, unlike the other parameters, not NotNull.
        /// </summary>
        [NotNull]
        IGameObject InstantiatePrefab(
            [NotEmpty] string name,
            [NotNull] object parentTransform);

        [NotNull]
        IGameObject InstantiatePrefab(
            [NotNull] GameObject prefab,
            [NotNull] object parentTransform);

        [NotNull]
        IGameObject InstantiatePrefab(
            [NotNull] IAsset asset,
            [NotNull] object parentTransform);

        [NotNull]
        IGameObject<TComponentType> InstantiatePrefab<TComponentType>(
            [NotNull] IAsset asset,
            [NotNull] object parentTransform)
            where TComponentType : class;
    }
}
