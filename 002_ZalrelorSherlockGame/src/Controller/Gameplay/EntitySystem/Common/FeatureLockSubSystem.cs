/*
 * Sets a flag component on an entity while it matches a given matcher in its context, and clears
 * it when the entity stops matching. The constructor builds the group, and Initialize and TearDown
 * attach and detach the two group handlers. IsLocked reports group membership, so sibling
 * subsystems can query this lock.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
    public class FeatureLockSubSystem<TEntity> : FeatureLockSubSystemBase<TEntity>,
                                                 IFeatureLockSubSystem<TEntity>
        where TEntity : class, IEntity
    {
        [NotNull]
        private readonly IGroup<TEntity> _lockGroup;

        private readonly int _componentIndex;

        public FeatureLockSubSystem([NotNull] IContext<TEntity> context,
                                    [NotNull] IMatcher<TEntity> matcher, int componentIndex)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (matcher == null)
            {
                throw new ArgumentNullException(nameof(matcher));
            }

            context.CheckIsComponentIndexValid(componentIndex);

            // Membership in this group is the lock state.
            _lockGroup = context.GetGroup(matcher);
            _componentIndex = componentIndex;
        }

        public void Initialize()
        {
            var group = _lockGroup;

            group.OnEntityAdded += OnEntityAdded;
            group.OnEntityRemoved += OnEntityRemoved;
        }

        public bool IsLocked(TEntity entity)
        {
            return _lockGroup.ContainsEntity(entity);
        }

        public void TearDown()
        {
            var group = _lockGroup;

            group.OnEntityAdded -= OnEntityAdded;
            group.OnEntityRemoved -= OnEntityRemoved;
        }

        private void OnEntityAdded(IGroup<TEntity> group, TEntity entity,
                                   int index, IComponent component)
        {
            // Disabled entities keep their current flag.
            if (entity.isEnabled)
            {
                entity.SetFlagComponentState(_componentIndex, true);
            }
        }

        private void OnEntityRemoved(IGroup<TEntity> group, TEntity entity,
                                     int index, IComponent component)
        {
            if (entity.isEnabled)
            {
                // A sibling registered through the base class that still locks the entity keeps
                // the flag set.
                if (!IsAnyLocked(entity))
                {
                    entity.SetFlagComponentState(_componentIndex, false);
                }
            }
        }
    }
}
