// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: a collector gathers the entities that enter or leave its groups until it is cleared.
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface ICollector<TEntity> where TEntity : class, IEntity {
        int count { get; }
        HashSet<TEntity> collectedEntities { get; }

        void Activate();
        void Deactivate();
        void ClearCollectedEntities();
    }

    public static class CollectionExtension {

        /// <summary>The only entity of the collection; throws unless it holds exactly one.</summary>
        public static TEntity SingleEntity<TEntity>(this ICollection<TEntity> collection) where TEntity : class, IEntity {
            if (collection.Count != 1) {
                throw new EntitasException("Expected exactly one entity in collection but found " + collection.Count + "!",
                    "Use collection.SingleEntity() only when you are sure that there is exactly one entity.");
            }
            foreach (var entity in collection) {
                return entity;
            }
            return null;
        }
    }

    public class Collector<TEntity> : ICollector<TEntity> where TEntity : class, IEntity {

        readonly HashSet<TEntity> _collectedEntities = new HashSet<TEntity>();
        readonly IGroup<TEntity>[] _groups;
        readonly GroupEvent[] _groupEvents;
        readonly GroupChanged<TEntity> _addEntity;

        public Collector(IGroup<TEntity> group, GroupEvent groupEvent)
            : this(new[] { group }, new[] { groupEvent }) {
        }

        /// <summary>Collects the entities that enter any of the groups.</summary>
        public Collector(params IGroup<TEntity>[] groups)
            : this(groups, Array.ConvertAll(groups, group => GroupEvent.Added)) {
        }

        /// <summary>Groups and events pair by position. The collector starts active.</summary>
        public Collector(IGroup<TEntity>[] groups, GroupEvent[] groupEvents) {
            if (groups.Length != groupEvents.Length) {
                throw new CollectorException("Unbalanced count with groups (" + groups.Length + ") and group events (" + groupEvents.Length + ").",
                    "Group and group events count must be equal.");
            }
            _groups = groups;
            _groupEvents = groupEvents;
            _addEntity = AddEntity;
            Activate();
        }

        public int count { get { return _collectedEntities.Count; } }
        public HashSet<TEntity> collectedEntities { get { return _collectedEntities; } }

        public void Activate() {
            for (int i = 0; i < _groups.Length; i++) {
                var group = _groups[i];
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
                if (_groupEvents[i] != GroupEvent.Removed) {
                    group.OnEntityAdded += _addEntity;
                }
                if (_groupEvents[i] != GroupEvent.Added) {
                    group.OnEntityRemoved += _addEntity;
                }
            }
        }

        public void Deactivate() {
            foreach (var group in _groups) {
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
            }
            ClearCollectedEntities();
        }

        public void ClearCollectedEntities() {
            foreach (var entity in _collectedEntities) {
                entity.Release(this);
            }
            _collectedEntities.Clear();
        }

        public override string ToString() {
            return "Collector(" + string.Join<IGroup<TEntity>>(", ", _groups) + ")";
        }

        void AddEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component) {
            if (_collectedEntities.Add(entity)) {
                entity.Retain(this);
            }
        }
    }

    public static class CollectorContextExtension {

        /// <summary>The same as the context's CreateCollector, for callers that name the entity type.</summary>
        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return context.CreateCollector(matcher);
        }
    }
}
