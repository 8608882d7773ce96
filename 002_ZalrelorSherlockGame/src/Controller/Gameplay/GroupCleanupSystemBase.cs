/*
 * Base for cleanup systems that act on each entity of one group. Initialize asks the subclass for
 * the group once. Each Cleanup call then copies the group's entities into a reused list and passes
 * each one to the abstract per-entity Cleanup. The list is cleared afterwards, so no entity stays
 * referenced between calls.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public abstract class GroupCleanupSystemBase<TEntity> : SystemBase, IGroupCleanupSystem
        where TEntity : class, IEntity
    {
        private IContext<TEntity> _context;
        private IGroup<TEntity> _executeGroup;

        private List<TEntity> _entitiesBuffer;

        private IGroup<TEntity> _cleanupGroup;

        [NotNull]
        protected abstract IGroup<TEntity> GetCleanupGroup(IContext<TEntity> context);
        protected abstract void Cleanup(TEntity entity);

        protected GroupCleanupSystemBase([NotNull] IContext<TEntity> context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _context = context;
            _entitiesBuffer = new List<TEntity>();
        }

        public virtual void Initialize()
        {
            // Cleanup depends on this having run, so derived classes that override Initialize must
            // call it.
            _cleanupGroup = GetCleanupGroup(_context);
        }

        public virtual void Cleanup()
        {
            if (_cleanupGroup != null)
            {
                // Iterating a copy lets the per-entity Cleanup change components and remove
                // entities from the group without disturbing the loop.
                var entities = _cleanupGroup.GetEntities(_entitiesBuffer);
                for (int i = 0, count = entities.Count; i < count; i++)
                {
                    Cleanup(entities[i]);
                }

                _entitiesBuffer.Clear();
            }
            else
            {
                LogError("A group cleanup system was not initialized. " +
                         "Did you forget to mark it as IInitializeSystem?", "Cleanup");
            }
        }
    }
}
