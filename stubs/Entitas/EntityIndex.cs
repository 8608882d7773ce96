// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: entity indices find entities by a key taken from one of their components.
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface IEntityIndex {
        string name { get; }
        void Activate();
    }

    /// <summary>
    /// Follows a group: an entity is filed under the key of the component that brought it in, and
    /// taken out under the key of the component that it lost (a replace does both).
    /// </summary>
    public abstract class AbstractEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity {

        protected readonly IGroup<TEntity> _group;
        protected readonly Func<TEntity, IComponent, TKey> _getKey;
        readonly string _name;
        readonly GroupChanged<TEntity> _onEntityAdded;
        readonly GroupChanged<TEntity> _onEntityRemoved;

        protected AbstractEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) {
            _name = name;
            _group = group;
            _getKey = getKey;
            _onEntityAdded = (g, entity, index, component) => AddEntity(_getKey(entity, component), entity);
            _onEntityRemoved = (g, entity, index, component) => RemoveEntity(_getKey(entity, component), entity);
        }

        public string name { get { return _name; } }

        /// <summary>Files the entities already in the group and follows its changes.</summary>
        public virtual void Activate() {
            _group.OnEntityAdded += _onEntityAdded;
            _group.OnEntityRemoved += _onEntityRemoved;
            var indices = _group.matcher.indices;
            foreach (var entity in _group.GetEntities()) {
                AddEntity(_getKey(entity, indices.Length == 1 ? entity.GetComponent(indices[0]) : null), entity);
            }
        }

        protected abstract void AddEntity(TKey key, TEntity entity);

        protected abstract void RemoveEntity(TKey key, TEntity entity);

        public override string ToString() {
            return _name;
        }
    }

    /// <summary>Any number of entities per key.</summary>
    public class EntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {

        readonly Dictionary<TKey, HashSet<TEntity>> _index = new Dictionary<TKey, HashSet<TEntity>>();

        public EntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
            : base(name, group, getKey) {
            Activate();
        }

        /// <summary>The entities filed under the key; an empty set (kept for the key) when there are none.</summary>
        public HashSet<TEntity> GetEntities(TKey key) {
            if (!_index.TryGetValue(key, out var entities)) {
                entities = new HashSet<TEntity>();
                _index.Add(key, entities);
            }
            return entities;
        }

        protected override void AddEntity(TKey key, TEntity entity) {
            if (GetEntities(key).Add(entity)) {
                entity.Retain(this);
            }
        }

        protected override void RemoveEntity(TKey key, TEntity entity) {
            if (GetEntities(key).Remove(entity)) {
                entity.Release(this);
            }
        }
    }

    /// <summary>At most one entity per key; filing a second one under a key throws.</summary>
    public class PrimaryEntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {

        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
            : base(name, group, getKey) {
            Activate();
        }

        /// <summary>The entity filed under the key, or null.</summary>
        public TEntity GetEntity(TKey key) {
            _index.TryGetValue(key, out var entity);
            return entity;
        }

        protected override void AddEntity(TKey key, TEntity entity) {
            if (_index.ContainsKey(key)) {
                throw new EntitasException("Entity for key '" + key + "' already exists!",
                    "Only one entity for a primary key is allowed.");
            }
            _index.Add(key, entity);
            entity.Retain(this);
        }

        protected override void RemoveEntity(TKey key, TEntity entity) {
            if (_index.TryGetValue(key, out var filed) && filed == entity) {
                _index.Remove(key);
                entity.Release(this);
            }
        }
    }
}
