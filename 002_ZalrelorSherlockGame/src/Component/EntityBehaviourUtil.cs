/*
 * Finds live scene components by type, and optionally by GameObject name, through four public
 * lookups that share one pattern. When the requested type derives from MonoBehaviour, Unity is
 * asked for that type directly. Otherwise, as with an interface, every MonoBehaviour is fetched
 * and each one is type-tested. includeInactive switches from Object.FindObjectsOfType to
 * Resources.FindObjectsOfTypeAll, which also returns inactive objects and loaded assets such as
 * prefabs. Every path passes candidates through FilterObject last, which drops MonoBehaviours
 * whose GameObject lies outside a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    public static class EntityBehaviourUtil
    {
        /// <summary>
        /// Returns every match that passes FilterObject, in the order Unity's find returns them.
        /// The result is never null and is empty when nothing matches.
        /// </summary>
        [NotNull]
        public static IList<TEntityBehaviour> GetEntityBehaviours<TEntityBehaviour>(bool includeInactive = false)
            where TEntityBehaviour : class, IEntityBehaviour
        {
            // Stays null if the array cast below yields null, and the final ?? then supplies an
            // empty list.
            IList<TEntityBehaviour> list = null;

            // IsSubclassOf is false for interfaces and for MonoBehaviour itself, so both take the
            // scan-all branch below.
            if (typeof(TEntityBehaviour).IsSubclassOf(typeof(MonoBehaviour)))
            {
                // The "as" cast gives null instead of throwing if the returned array is not typed
                // as TEntityBehaviour[]. FindObjectsOfTypeAll also returns inactive components and
                // prefab assets, while FindObjectsOfType returns only active, loaded ones.
                TEntityBehaviour[] objects = includeInactive
                    ? Resources.FindObjectsOfTypeAll(typeof(TEntityBehaviour)) as TEntityBehaviour[]
                    : UnityEngine.Object.FindObjectsOfType(typeof(TEntityBehaviour)) as TEntityBehaviour[];

                if (objects != null)
                {
                    // Drops components that are not placed in a scene, which FindObjectsOfTypeAll
                    // can include.
                    list = objects.Where(FilterObject).ToList();
                }
            }
            else
            {
                // Every MonoBehaviour is fetched, and one is kept only if it is or implements
                // TEntityBehaviour.
                var monoBehaviours = includeInactive
                    ? Resources.FindObjectsOfTypeAll<MonoBehaviour>()
                    : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();

                list = new List<TEntityBehaviour>();

                if (monoBehaviours != null)
                {
                    for (int i = 0, n = monoBehaviours.Length; i < n; i++)
                    {
                        if (monoBehaviours[i] is TEntityBehaviour behaviour
                            && FilterObject(behaviour))
                        {
                            list.Add(behaviour);
                        }
                    }
                }
            }

            return list ?? new List<TEntityBehaviour>();
        }

        /// <summary>
        /// Returns the first component, in array order, that passes the same type test and
        /// FilterObject as GetEntityBehaviours, or null when none does. It stops at the first hit
        /// instead of building a list.
        /// </summary>
        [CanBeNull]
        public static TEntityBehaviour GetEntityBehaviour<TEntityBehaviour>(bool includeInactive = false)
            where TEntityBehaviour : class, IEntityBehaviour
        {
            TEntityBehaviour result = null;

            if (typeof(TEntityBehaviour).IsSubclassOf(typeof(MonoBehaviour)))
            {
                var objects = includeInactive
                    ? Resources.FindObjectsOfTypeAll(typeof(TEntityBehaviour)) as TEntityBehaviour[]
                    : UnityEngine.Object.FindObjectsOfType(typeof(TEntityBehaviour)) as TEntityBehaviour[];

                if (objects != null)
                {
                    for (int i = 0, n = objects.Length; i < n; i++)
                    {
                        var behaviour = objects[i];
                        if (FilterObject(behaviour))
                        {
                            result = behaviour;
                            break;
                        }
                    }
                }
            }
            else
            {
                var monoBehaviours = includeInactive
                    ? Resources.FindObjectsOfTypeAll<MonoBehaviour>()
                    : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();

                if (monoBehaviours != null)
                {
                    for (int i = 0, n = monoBehaviours.Length; i < n; i++)
                    {
                        if (monoBehaviours[i] is TEntityBehaviour behaviour
                            && FilterObject(behaviour))
                        {
                            result = behaviour;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works like GetEntityBehaviours but also requires the component's name, which is its
        /// GameObject's name, to equal name exactly. Returns an empty list, never null, when
        /// nothing matches.
        /// </summary>
        [NotNull]
        public static IList<TEntityBehaviour> FindEntityBehaviours<TEntityBehaviour>(
            [NotNull] string name, bool includeInactive = false
        )
            where TEntityBehaviour : class, IEntityBehaviour
        {
            // An empty name is rejected as well, with the same ArgumentNullException as null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // Created up front so that every path, including a null array from the cast, returns a
            // list.
            var list = new List<TEntityBehaviour>();

            if (typeof(TEntityBehaviour).IsSubclassOf(typeof(MonoBehaviour)))
            {
                var objects = includeInactive
                    ? Resources.FindObjectsOfTypeAll(typeof(TEntityBehaviour)) as TEntityBehaviour[]
                    : UnityEngine.Object.FindObjectsOfType(typeof(TEntityBehaviour)) as TEntityBehaviour[];

                if (objects != null)
                {
                    for (int i = 0, n = objects.Length; i < n; i++)
                    {
                        var behaviour = objects[i];
                        // The name is checked before FilterObject, and string.Equals is ordinal
                        // here, so "Door" does not match "door".
                        if (behaviour?.name != null && behaviour.name.Equals(name)
                            && FilterObject(behaviour))
                        {
                            list.Add(behaviour);
                        }
                    }
                }
            }
            else
            {
                var monoBehaviours = includeInactive
                    ? Resources.FindObjectsOfTypeAll<MonoBehaviour>()
                    : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();

                if (monoBehaviours != null)
                {
                    for (int i = 0, n = monoBehaviours.Length; i < n; i++)
                    {
                        // The "as" cast yields null for components of other types, and the ?. then
                        // makes the whole condition false, so they are skipped.
                        var behaviour = monoBehaviours[i] as TEntityBehaviour;
                        if (behaviour?.name != null && behaviour.name.Equals(name)
                            && FilterObject(behaviour))
                        {
                            list.Add(behaviour);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the first component, in array order, whose name equals name and that passes
        /// FilterObject, or null. Throws ArgumentNullException for a null or empty name.
        /// </summary>
        [CanBeNull]
        public static TEntityBehaviour FindEntityBehaviour<TEntityBehaviour>(
            [NotNull] string name, bool includeInactive = false
        )
            where TEntityBehaviour : class, IEntityBehaviour
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            TEntityBehaviour result = null;

            if (typeof(TEntityBehaviour).IsSubclassOf(typeof(MonoBehaviour)))
            {
                var objects = includeInactive
                    ? Resources.FindObjectsOfTypeAll(typeof(TEntityBehaviour)) as TEntityBehaviour[]
                    : UnityEngine.Object.FindObjectsOfType(typeof(TEntityBehaviour)) as TEntityBehaviour[];

                if (objects != null)
                {
                    for (int i = 0, n = objects.Length; i < n; i++)
                    {
                        var behaviour = objects[i];
                        if (behaviour?.name != null && behaviour.name.Equals(name)
                            && FilterObject(behaviour))
                        {
                            result = behaviour;
                            break;
                        }
                    }
                }
            }
            else
            {
                var monoBehaviours = includeInactive
                    ? Resources.FindObjectsOfTypeAll<MonoBehaviour>()
                    : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();

                if (monoBehaviours != null)
                {
                    for (int i = 0, n = monoBehaviours.Length; i < n; i++)
                    {
                        if (monoBehaviours[i] is TEntityBehaviour behaviour
                            && behaviour.name != null
                            && behaviour.name.Equals(name)
                            && FilterObject(behaviour))
                        {
                            result = behaviour;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true for anything that is not a MonoBehaviour, and also for a MonoBehaviour that
        /// Unity reports as destroyed, because Unity's overloaded != then yields false. Only a live
        /// MonoBehaviour is checked, and it is kept only if its GameObject's scene has a name.
        /// </summary>
        private static bool FilterObject(IEntityBehaviour entityBehaviour)
        =>
            entityBehaviour is MonoBehaviour behaviour && behaviour != null
                ? behaviour.gameObject.scene.name != null // filter prefab and dummy
                : true;
    }
}
