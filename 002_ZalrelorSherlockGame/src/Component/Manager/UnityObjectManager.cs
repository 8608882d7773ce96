/*
 * Implements the object manager over UnityEngine. It creates and instantiates game objects and
 * wraps them in UnityGameObject, reparents them, links them to Entitas entities and destroys them.
 * It also edits their SortingGroup and PrefabComponent components. Loosely typed arguments are
 * resolved through two helpers: GetTransform accepts an IGameObject or an engine GameObject or
 * component and throws ArgumentException for anything else, and GetGameObject maps a GameObject or
 * component to its GameObject. Every prefab-with-parent path resolves the parent before calling
 * Object.Instantiate, so the copy is created already parented. Nothing is cached, and every call
 * acts on the engine directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Entitas;
using Entitas.Unity;
using Zalrelor.Sherlock.Game.Component.Prefab;
using Zalrelor.Sherlock.Game.Model.Resources;
using UnityEngine;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Creates, parents, links and destroys engine objects. A parent may be given as a Transform,
    /// a GameObject, any component or an IGameObject; a prefab as a GameObject or a component.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityObjectManager : IObjectManager {
        /// <summary>
        /// Makes a new empty GameObject at the scene root and wraps it. The wrapper is not tracked
        /// here, so destroying it is up to the caller.
        /// </summary>
        public IGameObject CreateGameObject() {
            return new UnityGameObject(new GameObject());
        }

        public Object Instantiate(Object original) {
            return Object.Instantiate(original);
        }

        /// <summary>
        /// This generic overload keeps the static type of the original, so a Material copy comes
        /// back as Material without a cast.
        /// </summary>
        public TObjectType Instantiate<TObjectType>(TObjectType original) where TObjectType : Object {
            return Object.Instantiate(original);
        }

        /// <summary>
        /// Entry point for callers that hold the prefab as a plain object. A null, destroyed or
        /// non-engine prefab fails here with ArgumentException before any copy is made; an engine
        /// object goes on to the typed overload below.
        /// </summary>
        public TComponentType InstantiateObject<TComponentType>(object prefab, object parentTransform)
            where TComponentType : class {
            var prefabObject = prefab as Object;
            if (prefabObject == null) {
                throw new ArgumentException("Prefab is not an engine object: " + prefab, nameof(prefab));
            }

            return Instantiate<TComponentType>(prefabObject, parentTransform);
        }

        /// <summary>
        /// Throws when the copy has no component of the requested type.
        /// </summary>
        public TComponentType Instantiate<TComponentType>(Object prefab, object parentTransform)
            where TComponentType : class {
            if (prefab == null) {
                throw new ArgumentNullException(nameof(prefab));
            }

            // The parent is resolved before copying, so a parent that cannot be resolved throws
            // and no copy is made. Otherwise the copy is created as a child of the parent
            // transform.
            var copy = Object.Instantiate(prefab, GetTransform(parentTransform, nameof(parentTransform)));
            var gameObject = GetGameObject(copy);
            // GetGameObject handles both a GameObject prefab and a component prefab, whose copy is
            // the matching component on the cloned object. Any other engine object yields null and
            // reaches the throw below.
            var component = gameObject != null ? gameObject.GetComponent<TComponentType>() : null;
            // When this throws, the copy already exists in the scene and this method does not
            // destroy it.
            if (component == null) {
                throw new ArgumentException("Prefab has no component of type <" + typeof(TComponentType) + ">.",
                    nameof(prefab));
            }

            return component;
        }

        public IGameObject InstantiatePrefab(GameObject prefab, object parentTransform) {
            return new UnityGameObject(InstantiateGameObject(prefab, parentTransform));
        }

        /// <summary>
        /// The position is set in world space after parenting, so the parent's transform does not
        /// offset it.
        /// </summary>
        public IGameObject InstantiatePrefab(GameObject prefab, object parentTransform, Vector3 position) {
            var gameObject = InstantiateGameObject(prefab, parentTransform);
            gameObject.transform.position = position;
            return new UnityGameObject(gameObject);
        }

        public IGameObject<TComponentType> InstantiatePrefab<TComponentType>(GameObject prefab,
            object parentTransform) where TComponentType : class {
            return new UnityGameObject<TComponentType>(InstantiateGameObject(prefab, parentTransform));
        }

        public void DontDestroyOnLoad(Object target) {
            Object.DontDestroyOnLoad(target);
        }

        /// <summary>
        /// Both arguments go through GetTransform, so each may be an IGameObject, a GameObject or a
        /// component. Transform.SetParent's default keeps the child's world position.
        /// </summary>
        public void SetParent(object transform, object parentTransform) {
            GetTransform(transform, nameof(transform)).SetParent(GetTransform(parentTransform, nameof(parentTransform)));
        }

        /// <summary>
        /// All three arguments are checked before Entitas.Unity's Link attaches the entity to the
        /// underlying GameObject.
        /// </summary>
        public void Link(IGameObject gameObject, IEntity entity, IContext context) {
            if (gameObject == null) throw new ArgumentNullException(nameof(gameObject));
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (context == null) throw new ArgumentNullException(nameof(context));

            gameObject.GetGameObject().Link(entity, context);
        }

        public void Unlink(IGameObject gameObject) {
            if (gameObject == null) throw new ArgumentNullException(nameof(gameObject));

            gameObject.GetGameObject().Unlink();
        }

        public void SafeUnlink(IGameObject gameObject) {
            if (gameObject == null) throw new ArgumentNullException(nameof(gameObject));

            // Unlink runs only when the object carries an entity link that still holds an entity.
            // Objects that were never linked, or are already unlinked, are left alone.
            var link = gameObject.GetGameObject().GetEntityLink();
            if (link != null && link.entity != null) {
                gameObject.GetGameObject().Unlink();
            }
        }

        /// <summary>
        /// The follower becomes a child of the master and keeps its place in the world.
        /// </summary>
        public void Follow(IGameObject masterElementView, IGameObject slaveElementView) {
            if (masterElementView == null) throw new ArgumentNullException(nameof(masterElementView));
            if (slaveElementView == null) throw new ArgumentNullException(nameof(slaveElementView));

            slaveElementView.SetParent(masterElementView);
        }

        public void Unfollow(IGameObject slaveElementView) {
            if (slaveElementView == null) throw new ArgumentNullException(nameof(slaveElementView));

            slaveElementView.SetParent(null);
        }

        public void Destroy(IGameObject gameObject) {
            if (gameObject == null) throw new ArgumentNullException(nameof(gameObject));

            // The destroyed check keeps an already destroyed object away from Object.Destroy.
            // Object.Destroy itself takes effect at the end of the frame.
            if (!gameObject.IsGameObjectDestroyed()) {
                Object.Destroy(gameObject.GetGameObject());
            }
        }

        /// <summary>
        /// An IGameObject loses its whole game object; an engine object, such as a GameObject or
        /// a single component, is destroyed as it is. Nulls and destroyed objects are skipped.
        /// </summary>
        public void Destroy(params object[] value) {
            // A null params array, as in Destroy((object[])null), returns without doing anything.
            if (value == null) return;

            for (int i = 0, len = value.Length; i < len; i++) {
                // Example: Destroy(view, renderer, "x") removes view's whole GameObject and only
                // the renderer component. The string is ignored, because "as Object" yields null
                // for it.
                var target = value[i] is IGameObject wrapper
                    ? (wrapper.IsGameObjectDestroyed() ? null : wrapper.GetGameObject())
                    : value[i] as Object;
                if (target != null) {
                    Object.Destroy(target);
                }
            }
        }

        /// <summary>
        /// With no main camera in the scene, the call does nothing.
        /// </summary>
        public void EnableMainCamera(bool value) {
            var camera = UnityEngine.Camera.main;
            if (camera != null) {
                camera.enabled = value;
            }
        }

        /// <summary>
        /// When the view has no SortingGroup, this returns false with a null name and order 0. That
        /// keeps "no group" distinct from a group on the default layer with order 0.
        /// </summary>
        public bool GetSortingGroup(IGameObject view, out string sortingLayerName, out int sortingOrder) {
            if (view == null) throw new ArgumentNullException(nameof(view));

            var sortingGroup = view.GetComponent<SortingGroup>();
            if (sortingGroup != null) {
                sortingLayerName = sortingGroup.sortingLayerName;
                sortingOrder = sortingGroup.sortingOrder;
                return true;
            }

            sortingLayerName = null;
            sortingOrder = 0;
            return false;
        }

        /// <summary>
        /// A null name or order leaves that part of the group as it is.
        /// </summary>
        public void SetSortingGroup(IGameObject view, string sortingLayerName, int? sortingOrder = null) {
            if (view == null) throw new ArgumentNullException(nameof(view));

            var sortingGroup = view.GetComponent<SortingGroup>();
            // The group is created on demand. So a call with both the name and the order null
            // still leaves an empty SortingGroup on the view.
            if (sortingGroup == null) sortingGroup = view.AddComponent<SortingGroup>();
            if (sortingGroup == null) return;

            if (sortingLayerName != null) {
                sortingGroup.sortingLayerName = sortingLayerName;
            }

            if (sortingOrder.HasValue) {
                sortingGroup.sortingOrder = sortingOrder.Value;
            }
        }

        public void RemoveSortingGroup(IGameObject view) {
            if (view == null) throw new ArgumentNullException(nameof(view));

            var sortingGroup = view.GetComponent<SortingGroup>();
            if (sortingGroup != null) {
                // Only the component is removed, and at the end of the frame. Until then,
                // GetComponent in the same frame can still find it.
                Object.Destroy(sortingGroup);
            }
        }

        public void LinkPrefabAsset(IGameObject gameObject, IAsset asset) {
            if (gameObject == null) throw new ArgumentNullException(nameof(gameObject));
            if (asset == null) throw new ArgumentNullException(nameof(asset));

            // Reuses an existing PrefabComponent or adds one, then stores the asset on it; a
            // second call overwrites the stored asset.
            var prefabComponent = gameObject.GetComponent<PrefabComponent>();
            if (prefabComponent == null) prefabComponent = gameObject.AddComponent<PrefabComponent>();
            if (prefabComponent != null) {
                prefabComponent.asset = asset;
            }
        }

        public override string ToString() {
            return "UnityObjectManager{}";
        }

        private static GameObject InstantiateGameObject(GameObject prefab, object parentTransform) {
            if (prefab == null) {
                throw new ArgumentNullException(nameof(prefab));
            }

            // Instantiating with a parent makes the copy a child of that parent, keeping the
            // prefab's local transform values.
            return Object.Instantiate(prefab, GetTransform(parentTransform, nameof(parentTransform)));
        }

        private static GameObject GetGameObject(Object value) {
            switch (value) {
                case GameObject gameObject:
                    return gameObject;
                case UnityEngine.Component component:
                    // A destroyed component still matches the type pattern. Unity's overloaded !=
                    // then reports it as null, so no GameObject is returned for it.
                    return component != null ? component.gameObject : null;
                default:
                    return null;
            }
        }

        private static Transform GetTransform(object value, string argumentName) {
            // An IGameObject is unwrapped first, and any other value is cast to an engine Object.
            // A string or null therefore fails the check below with ArgumentException naming
            // argumentName.
            var gameObject = value is IGameObject wrapper ? wrapper.GetGameObject() : GetGameObject(value as Object);
            if (gameObject == null) {
                throw new ArgumentException("Not an engine object: " + value, argumentName);
            }

            // A Transform argument is returned as it is. Any other accepted value yields its
            // GameObject's transform, so a Rigidbody gives the transform of the object it sits on.
            return value as Transform ?? gameObject.transform;
        }
    }
}
