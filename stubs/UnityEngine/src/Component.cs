// Stands in for the Unity engine (Component, Behaviour, MonoBehaviour): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Something attached to a GameObject. Components made by AddComponent know their object from the start,
    /// even inside their constructor and field initialisers.
    /// </summary>
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject constructingOwner;

        internal GameObject owner;

        public Component()
        {
            owner = constructingOwner;
            constructingOwner = null;
        }

        public GameObject gameObject => owner;

        public Transform transform => owner?.transform;

        public override string name
        {
            get => owner != null ? owner.name : base.name;
            set
            {
                if (owner != null) owner.name = value;
                else base.name = value;
            }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => owner.GetComponentsInChildren(includeInactive, results);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.OnEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => _enabled && IsAlive(this) && owner != null && owner.activeInHierarchy;
    }

    /// <summary>
    /// Base of scripts. The frame loop (see <see cref="EngineLoop"/>) calls their Awake, OnEnable, Start,
    /// FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy methods, whatever their access, and runs
    /// their coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enableNotified;
        internal bool started;
        internal bool startQueued;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Coroutines.Stop(this, routine);
        }

        public void StopAllCoroutines() => Coroutines.StopAll(this);

    }
}
