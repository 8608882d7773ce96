// Stands in for the Unity engine (UnityEngine.Object): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. As in Unity, a destroyed object compares equal to null
    /// (==, != and the bool conversion), while the C# reference itself stays valid.
    /// </summary>
    public class Object
    {
        private static int _lastInstanceId;

        private readonly int _instanceId = Interlocked.Decrement(ref _lastInstanceId);
        private string _name = string.Empty;

        /// <summary>Set once the object is destroyed; from then on it compares equal to null.</summary>
        internal bool isDestroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value ?? string.Empty;
        }

        public int GetInstanceID() => _instanceId;

        public override int GetHashCode() => _instanceId;

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareObjects(this, other as Object);
        }

        public override string ToString() => IsAlive(this) ? $"{name} ({GetType().FullName})" : "null";

        internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.isDestroyed;

        private static bool CompareObjects(Object a, Object b)
        {
            var aNull = !IsAlive(a);
            var bNull = !IsAlive(b);
            if (aNull && bNull) return true;
            if (aNull || bNull) return false;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) => CompareObjects(x, y);
        public static bool operator !=(Object x, Object y) => !CompareObjects(x, y);
        public static implicit operator bool(Object exists) => IsAlive(exists);

        #region Destroy

        /// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Keeps the root object of obj when a scene is loaded in single mode.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsAlive(go)) return;
            go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.dontDestroyOnLoadScene);
        }

        #endregion

        #region Instantiate

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false);

        public static Object Instantiate(Object original, Transform parent) => Instantiate(original, parent, false);

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
            Cloner.Instantiate(original, parent, instantiateInWorldSpace);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Instantiate((Object)original, parent, false);

        #endregion

        #region Find

        /// <summary>Active, enabled-or-not components and game objects of the given type in the loaded scenes.</summary>
        public static Object[] FindObjectsOfType(Type type) => FindObjectsOfType(type, false);

        public static Object[] FindObjectsOfType(Type type, bool includeInactive) =>
            Engine.FindAll(type, includeInactive);

        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T), false);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            (T[])FindObjectsOfType(typeof(T), includeInactive);

        public static Object FindObjectOfType(Type type, bool includeInactive) =>
            FindObjectsOfType(type, includeInactive).FirstOrDefault();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);

        #endregion
    }
}
