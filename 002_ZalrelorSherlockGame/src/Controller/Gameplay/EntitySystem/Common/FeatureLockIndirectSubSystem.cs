/*
 * Sets a flag component on every entity matched in one context for as long as a second group, the
 * locking group, holds at least one entity. Initialize subscribes four handlers across both groups
 * and TearDown removes the same four. The locking group's handlers flag the whole matched group on
 * the first arrival and release it once that group is empty. The matched group's handlers keep
 * entities that join or leave in step with the current state. Releasing an entity is skipped while
 * a sibling subsystem held by the base class still locks it.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Util;
using JetBrains.Annotations;

using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
    public class FeatureLockIndirectSubSystem<TLockingEntity, TLockEntity>
        : FeatureLockSubSystemBase<TLockEntity>,
          IFeatureLockIndirectSubSystem<TLockEntity>
        where TLockingEntity : class, IEntity
        where TLockEntity : class, IEntity
    {
        [NotNull]
        private readonly IGroup<TLockEntity> _lockGroup;

        [NotNull]
        private readonly IGroup<TLockingEntity> _lockingGroup;

        /// <summary>
        /// Flag component index, validated against the context in the constructor.
        /// </summary>
        private readonly int _componentIndex;

        public FeatureLockIndirectSubSystem(
            [NotNull] IGroup<TLockingEntity> lockingGroup,
            [NotNull] IContext<TLockEntity> context,
            [NotNull] IMatcher<TLockEntity> matcher, int componentIndex)
        {
            context.CheckIsComponentIndexValid(componentIndex);

            _componentIndex = componentIndex;
            _lockingGroup = lockingGroup ?? throw new ArgumentNullException(nameof(lockingGroup));
            // Entities whose flag this subsystem drives.
            _lockGroup = context.GetGroup(matcher);
        }

        public void Initialize()
        {
            var lockingGroup = _lockingGroup;
            lockingGroup.OnEntityAdded += OnEntityAdded;
            lockingGroup.OnEntityRemoved += OnEntityRemoved;

            var lockGroup = _lockGroup;
            lockGroup.OnEntityAdded += OnLockingEntityAdded;
            lockGroup.OnEntityRemoved += OnLockingEntityRemoved;
        }

        public bool IsLocked(TLockEntity entity)
        {
            // Both conditions are needed: membership in the matched group locks nothing while the
            // locking group is empty.
            return _lockingGroup.count > 0 && _lockGroup.ContainsEntity(entity);
        }

        public void TearDown()
        {
            var lockingGroup = _lockingGroup;
            lockingGroup.OnEntityAdded -= OnEntityAdded;
            lockingGroup.OnEntityRemoved -= OnEntityRemoved;

            var lockGroup = _lockGroup;
            lockGroup.OnEntityAdded -= OnLockingEntityAdded;
            lockGroup.OnEntityRemoved -= OnLockingEntityRemoved;
        }

        private void OnEntityAdded(IGroup<TLockingEntity> group, TLockingEntity entity, int index,
                                   IComponent component)
        {
            // Only the arrival that leaves the count at one flags the group, so later arrivals
            // don't repeat the pass over every matched entity.
            if (_lockingGroup.count == 1)
            {
                SetLocked(true);
            }
        }

        private void OnEntityRemoved(IGroup<TLockingEntity> group, TLockingEntity entity, int index,
                                     IComponent component)
        {
            // Release waits until the locking group is empty. With two locking entities, removing
            // one leaves the count at 1 and nothing changes.
            if (_lockingGroup.count <= 0)
            {
                SetLocked(false);
            }
        }

        /// <summary>
        /// Applies the value to a snapshot of the matched group in a pooled buffer, which is
        /// returned after the loop. When clearing, entities still locked by a sibling are skipped.
        /// </summary>
        private void SetLocked(bool value)
        {
            var buffer = _lockGroup.GetEntities(BufferUtils<TLockEntity>.Get());

            int c = buffer.Count;

            if (value)
            {
                for (int i = 0; i < c; i++)
                {
                    SetLocked(buffer[i], true);
                }
            }
            else
            {
                for (int i = 0; i < c; i++)
                {
                    TLockEntity item = buffer[i];

                    if (!IsAnyLocked(item))
                    {
                        SetLocked(item, false);
                    }
                }
            }

            BufferUtils<TLockEntity>.Clear(buffer);
        }

        private void OnLockingEntityAdded(IGroup<TLockEntity> group, TLockEntity entity, int index,
                                          IComponent component)
        {
            // An entity that joins the matched group while a lock is active is flagged at once.
            if (_lockingGroup.count > 0)
            {
                SetLocked(entity, true);
            }
        }

        private void OnLockingEntityRemoved(IGroup<TLockEntity> group, TLockEntity entity, int index,
                                            IComponent component)
        {
            // An entity leaving the matched group is cleared unless a sibling still locks it, even
            // while the locking group is non-empty.
            if (!IsAnyLocked(entity))
            {
                SetLocked(entity, false);
            }
        }

        private void SetLocked(TLockEntity entity, bool value)
        {
            // Disabled entities are left untouched.
            if (entity.isEnabled)
            {
                entity.SetFlagComponentState(_componentIndex, value);
            }
        }
    }
}
