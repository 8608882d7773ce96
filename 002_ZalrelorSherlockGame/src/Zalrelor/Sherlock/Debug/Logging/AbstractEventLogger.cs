/*
 * Subscribes to Entitas contexts and turns their entity and component events into calls on
 * abstract logging methods that subclasses implement. Initialize numbers the given contexts 0, 1,
 * 2 and so on by position, stores their names in _contextNames, and subscribes to entity creation
 * and destruction. Each created entity is then subscribed to for component add, remove and
 * replace, and it is remembered with its context number so those events can report it. Reset
 * unsubscribes everything and clears both maps, and Initialize calls it first if it was already
 * initialized. Entities are identified by creationIndex cast to ulong.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Debug.Logging
{
    [ExcludeFromCodeCoverage]
    public abstract class AbstractEventLogger : IEventLogger
    {
        /// <summary>
        /// Maps each context to its position in the Initialize arguments, stored as a byte.
        /// </summary>
        private readonly Dictionary<IContext, byte> _contextIdmap = new Dictionary<IContext, byte>();
        /// <summary>
        /// Holds entities created after Initialize, each with its context number. Entities that
        /// already existed are never subscribed to, so their component changes are not logged.
        /// </summary>
        private readonly Dictionary<IEntity, byte> _contextIdMapForEntity = new Dictionary<IEntity, byte>();

        protected string[] _contextNames;
        
        public abstract void WillExecute(string name);

        public abstract void DidExecute(string name);

        public abstract void CreateEntity(byte contextId, ulong entityId);

        public abstract void DestroyEntity(byte contextId, ulong entityId);

        public abstract void AddComponent(byte contextId, ulong entityId, string componentName,
            string componentDescription);

        public abstract void RemoveComponent(byte contextId, ulong entityId, string componentName,
            string componentDescription);

        public abstract void ReplaceComponent(byte contextId, ulong entityId, string componentName,
            string componentDescription);

        public abstract void Start();

        public abstract string Finish(string path);

        public void Initialize(params IContext[] contexts)
        {
            // Для предотвращения двойной подписки на события
            if (_contextIdmap.Count > 0)
            {
                Reset();
            }
            
            byte i = 0;
            // Names use the same numbering, so _contextNames[contextId] is the name of that
            // context.
            _contextNames = new string[contexts.Length];
            foreach (var context in contexts)
            {
                _contextNames[i] = context.contextInfo.name;
                _contextIdmap[context] = i;
                ++i;

                context.OnEntityCreated += onEntityCreated;
                context.OnEntityDestroyed += onEntityDestroyed;
            }
        }

        public void Reset()
        {
            foreach (var context in _contextIdmap.Keys)
            {
                context.OnEntityCreated -= onEntityCreated;
                context.OnEntityDestroyed -= onEntityDestroyed;
            }

            _contextIdmap.Clear();

            // Component handlers are removed from the tracked entities too, so none stay attached
            // to entities of the old contexts.
            foreach (var entity in _contextIdMapForEntity.Keys)
            {
                entity.OnComponentAdded -= onComponentAdded;
                entity.OnComponentRemoved -= onComponentRemoved;
                entity.OnComponentReplaced -= onComponentReplaced;
            }

            _contextIdMapForEntity.Clear();
        }

        private void onEntityCreated(IContext context, IEntity entity)
        {
            var contextId = _contextIdmap[context];
            // The entity is mapped before it is subscribed, because every component handler looks
            // up its context number in this map.
            _contextIdMapForEntity[entity] = contextId;

            entity.OnComponentAdded += onComponentAdded;
            entity.OnComponentRemoved += onComponentRemoved;
            entity.OnComponentReplaced += onComponentReplaced;

            CreateEntity(contextId, (ulong) entity.creationIndex);
        }

        private void onEntityDestroyed(IContext context, IEntity entity)
        {
            // The destruction is reported first; the entity is then unsubscribed and dropped from
            // the map.
            DestroyEntity(_contextIdmap[context], (ulong) entity.creationIndex);

            entity.OnComponentAdded -= onComponentAdded;
            entity.OnComponentRemoved -= onComponentRemoved;
            entity.OnComponentReplaced -= onComponentReplaced;

            _contextIdMapForEntity.Remove(entity);
        }

        private void onComponentAdded(IEntity entity, int index, IComponent component)
        {
            AddComponent(_contextIdMapForEntity[entity], (ulong) entity.creationIndex, component.GetType().Name,
                LogUtil.ToString(component));
        }

        private void onComponentRemoved(IEntity entity, int index, IComponent component)
        {
            RemoveComponent(_contextIdMapForEntity[entity], (ulong) entity.creationIndex, component.GetType().Name,
                LogUtil.ToString(component));
        }

        private void onComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            // Only the new component is described; previousComponent is not passed on.
            ReplaceComponent(_contextIdMapForEntity[entity], (ulong) entity.creationIndex, newComponent.GetType().Name,
                LogUtil.ToString(newComponent));
        }
    }
}
