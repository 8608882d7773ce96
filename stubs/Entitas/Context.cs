// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: a context creates, destroys and reuses entities and keeps its groups and indices
// up to date.
using System;
using System.Collections.Generic;

namespace Entitas {

    public delegate void ContextEntityChanged(IContext context, IEntity entity);

    /// <summary>The context's name and its component table, as the *ComponentsLookup classes give it.</summary>
    public class ContextInfo {

        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes) {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public interface IContexts {
        IContext[] allContexts { get; }
    }

    public interface IContext {
        event ContextEntityChanged OnEntityCreated;
        event ContextEntityChanged OnEntityDestroyed;

        int count { get; }
        ContextInfo contextInfo { get; }

        void AddEntityIndex(IEntityIndex entityIndex);
        IEntityIndex GetEntityIndex(string name);
        void DestroyAllEntities();
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity {
        TEntity CreateEntity();
        TEntity[] GetEntities();
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
        ICollector<TEntity> CreateCollector(IMatcher<TEntity> matcher);
        ICollector<TEntity> CreateCollector(params TriggerOnEvent<TEntity>[] triggers);
    }

    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity {

        public event ContextEntityChanged OnEntityCreated;
        public event ContextEntityChanged OnEntityDestroyed;

        readonly int _totalComponents;
        readonly int _startCreationIndex;
        readonly ContextInfo _contextInfo;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly Func<TEntity> _entityFactory;
        readonly Stack<IComponent>[] _componentPools;

        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        readonly Stack<TEntity> _reusableEntities = new Stack<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();

        readonly EntityComponentChanged _onComponentAddedOrRemoved;
        readonly EntityComponentReplaced _onComponentReplaced;
        readonly EntityEvent _onEntityReleased;
        readonly EntityEvent _onDestroyEntity;

        TEntity[] _entitiesCache;
        int _creationIndex;

        /// <summary>
        /// The context info is stored as given. Entitas fills in a default when it is null and
        /// throws when its component names don't number totalComponents. This stub does neither.
        /// </summary>
        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory) {
            _totalComponents = totalComponents;
            _startCreationIndex = startCreationIndex;
            _creationIndex = startCreationIndex;
            _contextInfo = contextInfo;
            _aercFactory = aercFactory;
            _entityFactory = entityFactory;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];

            _onComponentAddedOrRemoved = (entity, index, component) => UpdateGroups((TEntity)entity, index, component, component, false);
            _onComponentReplaced = (entity, index, previous, component) => UpdateGroups((TEntity)entity, index, previous, component, true);
            _onEntityReleased = OnEntityReleased;
            _onDestroyEntity = OnDestroyEntity;
        }

        public int count { get { return _entities.Count; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }

        public TEntity CreateEntity() {
            TEntity entity;
            if (_reusableEntities.Count > 0) {
                entity = _reusableEntities.Pop();
                ((Entity)(IEntity)entity).Reactivate(_creationIndex++);
            } else {
                entity = _entityFactory();
                ((Entity)(IEntity)entity).Initialize(_creationIndex++, _totalComponents, _componentPools, _contextInfo, _aercFactory(entity));
            }

            _entities.Add(entity);
            entity.Retain(this);
            _entitiesCache = null;
            entity.OnComponentAdded += _onComponentAddedOrRemoved;
            entity.OnComponentRemoved += _onComponentAddedOrRemoved;
            entity.OnComponentReplaced += _onComponentReplaced;
            entity.OnEntityReleased += _onEntityReleased;
            entity.OnDestroyEntity += _onDestroyEntity;

            OnEntityCreated?.Invoke(this, entity);
            return entity;
        }

        public TEntity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>
        /// After destroying, Entitas also clears the entity set and throws when any destroyed
        /// entity is still retained by another owner. This stub only destroys, so entities that
        /// stay retained go unreported.
        /// </summary>
        public void DestroyAllEntities() {
            foreach (var entity in GetEntities()) {
                entity.Destroy();
            }
        }

        /// <summary>Destroys every entity and starts the creation index again.</summary>
        public void Reset() {
            DestroyAllEntities();
            _creationIndex = _startCreationIndex;
        }

        /// <summary>Equal matchers share one group; a new group is filled with the entities that match.</summary>
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher) {
            if (_groups.TryGetValue(matcher, out var group)) {
                return group;
            }

            group = new Group<TEntity>(matcher);
            foreach (var entity in GetEntities()) {
                group.HandleEntitySilently(entity);
            }
            _groups.Add(matcher, group);

            foreach (var index in matcher.indices) {
                (_groupsForIndex[index] ??= new List<Group<TEntity>>()).Add(group);
            }
            return group;
        }

        /// <summary>Collects the entities that enter the matcher's group.</summary>
        public ICollector<TEntity> CreateCollector(IMatcher<TEntity> matcher) {
            return CreateCollector(new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added));
        }

        /// <summary>One group per trigger, each with its event.</summary>
        public ICollector<TEntity> CreateCollector(params TriggerOnEvent<TEntity>[] triggers) {
            var groups = new IGroup<TEntity>[triggers.Length];
            var groupEvents = new GroupEvent[triggers.Length];
            for (int i = 0; i < triggers.Length; i++) {
                groups[i] = GetGroup(triggers[i].matcher);
                groupEvents[i] = triggers[i].groupEvent;
            }
            return new Collector<TEntity>(groups, groupEvents);
        }

        public void AddEntityIndex(IEntityIndex entityIndex) {
            if (_entityIndices.ContainsKey(entityIndex.name)) {
                throw new EntitasException("Cannot add EntityIndex '" + entityIndex.name + "' to context '" + _contextInfo.name + "'!",
                    "An EntityIndex with this name has already been added.");
            }
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name) {
            if (!_entityIndices.TryGetValue(name, out var entityIndex)) {
                throw new EntitasException("Cannot get EntityIndex '" + name + "' from context '" + _contextInfo.name + "'!",
                    "No EntityIndex with this name has been added.");
            }
            return entityIndex;
        }

        public override string ToString() {
            return _contextInfo.name;
        }

        /// <summary>
        /// First every group of the component's index takes the change in, then the groups' events
        /// run, so that a listener sees all groups up to date.
        /// </summary>
        void UpdateGroups(TEntity entity, int index, IComponent previous, IComponent component, bool replaced) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }

            var changes = new GroupChange[groups.Count];
            for (int i = 0; i < changes.Length; i++) {
                changes[i] = groups[i].UpdateMembership(entity, replaced);
            }
            for (int i = 0; i < changes.Length; i++) {
                groups[i].Dispatch(changes[i], entity, index, previous, component);
            }
        }

        void OnDestroyEntity(IEntity iEntity) {
            var entity = (TEntity)iEntity;
            // Entitas raises OnEntityWillBeDestroyed before InternalDestroy. This context has no
            // such event, so listeners learn of a destroy only through OnEntityDestroyed, after
            // the components are gone.
            if (!_entities.Remove(entity)) {
                throw new EntitasException("Cannot destroy " + entity + "!", "The context '" + _contextInfo.name + "' doesn't hold it.");
            }
            _entitiesCache = null;

            ((Entity)iEntity).InternalDestroy();
            OnEntityDestroyed?.Invoke(this, entity);

            if (entity.retainCount == 1) {
                // Only the context holds it: it can be reused at once.
                entity.OnEntityReleased -= _onEntityReleased;
                _reusableEntities.Push(entity);
                entity.Release(this);
                ((Entity)iEntity).RemoveAllOnEntityReleasedHandlers();
            } else {
                // Entitas keeps such an entity in a retained set until its last owner lets go.
                // Here nothing records it, and only OnEntityReleased later moves it to the reuse
                // stack.
                entity.Release(this);
            }
        }

        /// <summary>
        /// Entitas throws here if the released entity is still enabled. This stub pushes it for
        /// reuse without that check.
        /// </summary>
        void OnEntityReleased(IEntity iEntity) {
            var entity = (TEntity)iEntity;
            _reusableEntities.Push(entity);
            ((Entity)iEntity).RemoveAllOnEntityReleasedHandlers();
        }
    }
}
