/*
 * Base for execute systems that process each entity of one group. Initialize fetches the group
 * from the subclass's GetExecuteGroup. Each Execute then copies the group's entities into a reused
 * list and calls the abstract per-entity Execute on each. If Execute runs before Initialize, it
 * only logs an error.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public abstract class GroupExecuteSystemBase<TEntity> : SystemBase, IGroupExecuteSystem where TEntity : class, IEntity
    {
        private IContext<TEntity> _context;
        private IGroup<TEntity> _executeGroup;

        private List<TEntity> _entitiesBuffer;

        [NotNull]
        protected abstract IGroup<TEntity> GetExecuteGroup(IContext<TEntity> context);

        protected abstract void Execute(TEntity entity);

        protected GroupExecuteSystemBase([NotNull] IContext<TEntity> context)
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
            // Overrides of Initialize must call this, or the group stays null.
            _executeGroup = GetExecuteGroup(_context);
        }

        public virtual void Execute()
        {
            if (_executeGroup != null)
            {
                // The copied list stays stable if Execute(entity) changes an entity so that it
                // leaves the group. The list is cleared after the loop.
                var entities = _executeGroup.GetEntities(_entitiesBuffer);
                for (int i = 0, count = entities.Count; i < count; i++)
                {
                    Execute(entities[i]);
                }

                _entitiesBuffer.Clear();
            }
            else
            {
                LogError("A group execute system was not initialized. " +
                         "Did you forget to mark it as IInitializeSystem?", "Execute");
            }
        }
    }
}
