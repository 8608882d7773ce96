// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: a group holds the entities of a context that its matcher accepts, kept up to date by
// the context on every add, replace and remove.
using System.Collections;
using System.Collections.Generic;

namespace Entitas {

    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : class, IEntity;

    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) where TEntity : class, IEntity;

    public enum GroupEvent : byte {
        Added,
        Removed,
        AddedOrRemoved
    }

    public interface IGroup {
        int count { get; }
    }

    public interface IGroup<TEntity> : IGroup, IEnumerable<TEntity> where TEntity : class, IEntity {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        event GroupUpdated<TEntity> OnEntityUpdated;

        IMatcher<TEntity> matcher { get; }

        bool ContainsEntity(TEntity entity);
        TEntity[] GetEntities();
        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
        void RemoveAllEventHandlers();
    }

    /// <summary>What a change did to a group's membership; the context raises the events afterwards.</summary>
    public enum GroupChange : byte {
        None,
        Added,
        Removed,
        Updated
    }

    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity {

        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;
        public event GroupUpdated<TEntity> OnEntityUpdated;

        readonly IMatcher<TEntity> _matcher;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        TEntity[] _entitiesCache;

        public Group(IMatcher<TEntity> matcher) {
            _matcher = matcher;
        }

        public int count { get { return _entities.Count; } }
        public IMatcher<TEntity> matcher { get { return _matcher; } }

        public bool ContainsEntity(TEntity entity) {
            return _entities.Contains(entity);
        }

        public TEntity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>Clears the buffer, fills it with the group's entities and returns it.</summary>
        public List<TEntity> GetEntities(List<TEntity> buffer) {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        /// <summary>The only entity, or null when the group is empty; throws when it holds more.</summary>
        public TEntity GetSingleEntity() {
            if (_entities.Count > 1) {
                throw new EntitasException("Cannot get the single entity from " + this + "!",
                    "The group contains " + _entities.Count + " entities.");
            }
            foreach (var entity in _entities) {
                return entity;
            }
            return null;
        }

        /// <summary>Drops every OnEntityAdded, OnEntityRemoved and OnEntityUpdated handler.</summary>
        public void RemoveAllEventHandlers() {
            OnEntityAdded = null;
            OnEntityRemoved = null;
            OnEntityUpdated = null;
        }

        public IEnumerator<TEntity> GetEnumerator() {
            return ((IEnumerable<TEntity>)GetEntities()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>Takes in an entity that exists before the group, raising no event.</summary>
        public void HandleEntitySilently(TEntity entity) {
            if (_matcher.Matches(entity)) {
                Add(entity);
            }
        }

        /// <summary>
        /// Adds or removes the entity after one of the matcher's components changed. A replaced
        /// component is matched again too, so matchers that look at values stay right.
        /// </summary>
        public GroupChange UpdateMembership(TEntity entity, bool replaced) {
            if (_matcher.Matches(entity)) {
                if (Add(entity)) {
                    return GroupChange.Added;
                }
                return replaced ? GroupChange.Updated : GroupChange.None;
            }
            if (_entities.Remove(entity)) {
                _entitiesCache = null;
                return GroupChange.Removed;
            }
            return GroupChange.None;
        }

        /// <summary>Raises the events of a change; a removed entity is released afterwards.</summary>
        public void Dispatch(GroupChange change, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            switch (change) {
                case GroupChange.Added:
                    OnEntityAdded?.Invoke(this, entity, index, newComponent);
                    break;
                case GroupChange.Removed:
                    OnEntityRemoved?.Invoke(this, entity, index, previousComponent);
                    entity.Release(this);
                    break;
                case GroupChange.Updated:
                    OnEntityRemoved?.Invoke(this, entity, index, previousComponent);
                    OnEntityAdded?.Invoke(this, entity, index, newComponent);
                    OnEntityUpdated?.Invoke(this, entity, index, previousComponent, newComponent);
                    break;
            }
        }

        public override string ToString() {
            return "Group(" + _matcher + ")";
        }

        bool Add(TEntity entity) {
            if (!_entities.Add(entity)) {
                return false;
            }
            _entitiesCache = null;
            entity.Retain(this);
            return true;
        }
    }

    public struct TriggerOnEvent<TEntity> where TEntity : class, IEntity {

        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> matcher, GroupEvent groupEvent) {
            this.matcher = matcher;
            this.groupEvent = groupEvent;
        }
    }
}
