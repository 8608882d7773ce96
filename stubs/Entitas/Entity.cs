// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: entities hold components in slots by index and raise events when they change.
using System;
using System.Collections.Generic;

namespace Entitas {

    /// <summary>Marker of every component class.</summary>
    public interface IComponent {
    }

    public class EntitasException : Exception {

        public EntitasException(string message, string hint)
            : base(hint != null ? message + "\n" + hint : message) {
        }
    }

    public class CollectorException : EntitasException {

        public CollectorException(string message, string hint)
            : base(message, hint) {
        }
    }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);

    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);

    public delegate void EntityEvent(IEntity entity);

    /// <summary>Reference counting by owner: an entity is reused only after every owner released it.</summary>
    public interface IAERC {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    /// <summary>Counts owners and refuses a second retain or a release by an owner that doesn't hold it.</summary>
    public sealed class SafeAERC : IAERC {

        readonly IEntity _entity;
        readonly HashSet<object> _owners = new HashSet<object>();

        public SafeAERC(IEntity entity) {
            _entity = entity;
        }

        public int retainCount { get { return _owners.Count; } }

        public void Retain(object owner) {
            if (!_owners.Add(owner)) {
                throw new EntitasException("'" + owner + "' cannot retain " + _entity + "!", "The entity is already retained by this object.");
            }
        }

        public void Release(object owner) {
            if (!_owners.Remove(owner)) {
                throw new EntitasException("'" + owner + "' cannot release " + _entity + "!", "The entity is not retained by this object.");
            }
        }
    }

    public interface IEntity : IAERC {
        event EntityComponentChanged OnComponentAdded;
        event EntityComponentChanged OnComponentRemoved;
        event EntityComponentReplaced OnComponentReplaced;
        event EntityEvent OnEntityReleased;
        event EntityEvent OnDestroyEntity;

        int creationIndex { get; }
        bool isEnabled { get; }
        ContextInfo contextInfo { get; }

        void AddComponent(int index, IComponent component);
        void RemoveComponent(int index);
        void ReplaceComponent(int index, IComponent component);
        IComponent GetComponent(int index);
        bool HasComponent(int index);
        bool HasComponents(int[] indices);
        bool HasAnyComponent(int[] indices);
        void RemoveAllComponents();
        Stack<IComponent> GetComponentPool(int index);
        IComponent CreateComponent(int index, Type type);
        void Destroy();
    }

    /// <summary>
    /// Base of the generated entity classes. A context creates, initializes and reuses entities;
    /// the component pools are shared with it.
    /// </summary>
    public class Entity : IEntity {

        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event EntityEvent OnEntityReleased;
        public event EntityEvent OnDestroyEntity;

        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;
        IAERC _aerc;
        int _creationIndex;
        bool _isEnabled;

        public int creationIndex { get { return _creationIndex; } }
        public bool isEnabled { get { return _isEnabled; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }
        public int retainCount { get { return _aerc.retainCount; } }

        /// <summary>
        /// Entitas fills in a SafeAERC when aerc is null and a default context info when
        /// contextInfo is null. This stub stores both as given, so a null aerc fails at the first
        /// retain.
        /// </summary>
        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc) {
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo;
            _aerc = aerc;
            Reactivate(creationIndex);
        }

        public void Reactivate(int creationIndex) {
            _creationIndex = creationIndex;
            _isEnabled = true;
        }

        public void AddComponent(int index, IComponent component) {
            CheckEnabled("add " + ComponentName(index));
            if (HasComponent(index)) {
                throw new EntitasException("Cannot add " + ComponentName(index) + " to " + this + "!", "The entity already has it; use Replace.");
            }
            _components[index] = component;
            OnComponentAdded?.Invoke(this, index, component);
        }

        public void RemoveComponent(int index) {
            CheckEnabled("remove " + ComponentName(index));
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot remove " + ComponentName(index) + " from " + this + "!", "The entity doesn't have it.");
            }
            var previous = _components[index];
            _components[index] = null;
            OnComponentRemoved?.Invoke(this, index, previous);
            GetComponentPool(index).Push(previous);
        }

        public void ReplaceComponent(int index, IComponent component) {
            CheckEnabled("replace " + ComponentName(index));
            if (!HasComponent(index)) {
                if (component != null) {
                    AddComponent(index, component);
                }
                return;
            }
            if (component == null) {
                RemoveComponent(index);
                return;
            }
            var previous = _components[index];
            _components[index] = component;
            OnComponentReplaced?.Invoke(this, index, previous, component);
            if (previous != component) {
                GetComponentPool(index).Push(previous);
            }
        }

        public IComponent GetComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot get " + ComponentName(index) + " from " + this + "!", "The entity doesn't have it.");
            }
            return _components[index];
        }

        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        public bool HasComponents(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] == null) {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] != null) {
                    return true;
                }
            }
            return false;
        }

        public void RemoveAllComponents() {
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    RemoveComponent(i);
                }
            }
        }

        public Stack<IComponent> GetComponentPool(int index) {
            return _componentPools[index] ??= new Stack<IComponent>();
        }

        public IComponent CreateComponent(int index, Type type) {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public void Retain(object owner) {
            _aerc.Retain(owner);
        }

        public void Release(object owner) {
            _aerc.Release(owner);
            if (_aerc.retainCount == 0) {
                OnEntityReleased?.Invoke(this);
            }
        }

        /// <summary>Asks the owning context to destroy this entity.</summary>
        public void Destroy() {
            CheckEnabled("destroy it");
            OnDestroyEntity?.Invoke(this);
        }

        /// <summary>Called by the context: disables the entity, removes its components and listeners.</summary>
        public void InternalDestroy() {
            // Components are removed while the entity still counts as enabled, because
            // RemoveComponent refuses a disabled entity. In Entitas the entity is disabled first,
            // so listeners of removals during a destroy see isEnabled false there but true here.
            RemoveAllComponents();
            _isEnabled = false;
            OnComponentAdded = null;
            OnComponentRemoved = null;
            OnComponentReplaced = null;
            OnDestroyEntity = null;
        }

        public void RemoveAllOnEntityReleasedHandlers() {
            OnEntityReleased = null;
        }

        public override string ToString() {
            var name = _contextInfo != null ? _contextInfo.name : GetType().Name;
            var text = name + "Entity_" + _creationIndex + "(";
            var first = true;
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    text += (first ? "" : ", ") + ComponentName(i);
                    first = false;
                }
            }
            return text + ")";
        }

        void CheckEnabled(string action) {
            if (!_isEnabled) {
                throw new EntitasException("Cannot " + action + " on " + this + "!", "The entity was already destroyed.");
            }
        }

        string ComponentName(int index) {
            var names = _contextInfo != null ? _contextInfo.componentNames : null;
            return names != null && index >= 0 && index < names.Length ? names[index] : index.ToString();
        }
    }
}
