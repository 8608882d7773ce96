// Stands in for the Unity engine (UnityEngine.GameObject): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// A named object in a scene that carries components; it always has a Transform (or RectTransform)
    /// as its first component.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        internal Scene sceneRef;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneRef = SceneManager.GetActiveScene();
            var transformType = components != null && components.Any(t => typeof(RectTransform).IsAssignableFrom(t))
                ? typeof(RectTransform)
                : typeof(Transform);
            Engine.RegisterGameObject(this);
            Engine.CreateComponent(this, transformType, false);
            if (components == null) return;
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
        }

        public Transform transform => (Transform)components[0];

        /// <summary>
        /// Any int is kept here with no range check, while Unity accepts only layers 0 to 31 and
        /// reports an error for any other value.
        /// </summary>
        public int layer { get; set; }

        public Scene scene => sceneRef;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                // A destroyed object reads as inactive in this stub, while in Unity reading
                // activeInHierarchy of a destroyed GameObject throws a MissingReferenceException.
                if (isDestroyed || !_activeSelf) return false;
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Activates or deactivates the object; components get Awake/OnEnable or OnDisable as in Unity.</summary>
        public void SetActive(bool value)
        {
            // A destroyed object returns here with no change and no error, while Unity throws a
            // MissingReferenceException when SetActive is called on a destroyed GameObject.
            if (_activeSelf == value || isDestroyed) return;
            var before = Engine.CaptureActivity(transform);
            _activeSelf = value;
            Engine.ApplyActivityChange(before);
        }

        internal void MoveToScene(Scene target)
        {
            sceneRef = target;
            foreach (var child in transform.children) child.gameObject.MoveToScene(target);
        }

        #region Components

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null) throw new ArgumentNullException(nameof(componentType));
            return Engine.AddComponent(this, componentType);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (IsAlive(c) && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component[] GetComponents(Type type) =>
            components.Where(c => IsAlive(c) && type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) =>
            (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive) =>
            Engine.Walk(this, includeInactive).Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            Engine.Walk(this, includeInactive).SelectMany(go => go.GetComponents(type)).ToArray();

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive) =>
            (T)(object)GetComponentInParent(typeof(T), includeInactive);

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        #endregion


        #region Statics

        /// <summary>Finds an active object by name, or by a path "a/b/c" from a root.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                var trimmed = name.TrimStart('/');
                var first = trimmed.Split('/')[0];
                foreach (var root in Engine.RootObjects().Where(r => r.name == first && r.activeInHierarchy))
                {
                    var rest = trimmed.Length > first.Length ? trimmed.Substring(first.Length + 1) : "";
                    var found = rest.Length == 0 ? root.transform : root.transform.Find(rest);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            return Engine.AllGameObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        #endregion
    }
}
