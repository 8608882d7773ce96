/*
 * Keeps a flag component set on entities of one context while an animation with a given id lists
 * their ids. The constructor resolves the animation group and the context's "Id" primary index.
 * Initialize subscribes to that group and TearDown unsubscribes. When an animation enters the
 * group, the entities it lists are flagged. When one leaves, each listed entity is cleared only if
 * neither this subsystem nor a sibling held by the base class still locks it. GetLockingIds picks
 * the id array that matches the context type.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
    public class FeatureLockByAnimationSubSystem<TEntity> : FeatureLockSubSystemBase<TEntity>, IFeatureLockSubSystem<TEntity>
        where TEntity : class, IIdEntity
    {
        /// <summary>
        /// Index of the flag component toggled on locked entities; it is checked against the
        /// context before any field is stored.
        /// </summary>
        private readonly int _componentIndex;

        [NotNull]
        private readonly IContext<TEntity> _context;

        [NotNull]
        private readonly IGroup<AnimationEntity> _lockGroup;

        [NotNull]
        private readonly PrimaryEntityIndex<TEntity, int> _entityIdIndex;

        public FeatureLockByAnimationSubSystem(
            [NotNull] AnimationContext animationContext,
            [NotNull] IContext<TEntity> context, AnimationId animationId, int componentIndex)
        {
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            animationId.CheckIsDefinedAndNotDefault();
            context.CheckIsComponentIndexValid(componentIndex);

            _context = context;
            _componentIndex = componentIndex;
            _lockGroup = animationContext.GetAnimationGroupById(animationId);
            // The cast requires the context's "Id" index to be a primary index keyed by int; any
            // other index type throws InvalidCastException here.
            _entityIdIndex
                = (PrimaryEntityIndex<TEntity, int>)context.GetEntityIndex("Id");
        }

        /// <summary>
        /// Pair it with TearDown; calling it twice adds each handler twice, so every group event
        /// would then run it twice.
        /// </summary>
        public void Initialize()
        {
            var group = _lockGroup;
            group.OnEntityAdded += OnEntityAdded;
            group.OnEntityRemoved += OnEntityRemoved;
        }

        /// <summary>
        /// Scans every animation currently in the group and stops at the first one whose id list
        /// contains this entity's id. An entity without an id is never locked by this subsystem.
        /// </summary>
        public bool IsLocked(TEntity entity)
        {
            bool isLocked = false;

            if (entity.hasId)
            {
                var eId = entity.id.value;
                // The pooled list is handed back by the Clear call after the loop.
                var animations = _lockGroup.GetEntities(BufferUtils<AnimationEntity>.Get());
                for (int i = animations.Count, j = 0; j < i; j++)
                {
                    var ids = GetLockingIds(animations[j]);

                    if (ids != null && ids.Contains(eId))
                    {
                        isLocked = true;
                        break;
                    }
                }

                BufferUtils<AnimationEntity>.Clear(animations);
            }

            return isLocked;
        }

        public void TearDown()
        {
            var group = _lockGroup;
            group.OnEntityAdded -= OnEntityAdded;
            group.OnEntityRemoved -= OnEntityRemoved;
        }

        private void OnEntityAdded(IGroup<AnimationEntity> group,
            AnimationEntity entity, int index, IComponent component)
        {
            var ids = GetLockingIds(entity, component);

            if (ids != null)
            {
                var entityIndex = _entityIdIndex;
                var ci = _componentIndex;

                for (int i = 0, c = ids.Length; i < c; i++)
                {
                    // Ids with no matching entity, and disabled entities, are skipped.
                    TEntity ent = entityIndex.GetEntity(ids[i]);

                    if (ent != null && ent.isEnabled)
                    {
                        ent.SetFlagComponentState(ci, true);
                    }
                }
            }
        }

        private void OnEntityRemoved(IGroup<AnimationEntity> group,
            AnimationEntity entity, int index, IComponent component)
        {
            var ids = GetLockingIds(entity, component);

            if (ids != null)
            {
                var entityIndex = _entityIdIndex;
                var ci = _componentIndex;

                for (int i = 0, c = ids.Length; i < c; i++)
                {
                    TEntity ent = entityIndex.GetEntity(ids[i]);

                    if (ent != null && ent.isEnabled)
                    {
                        // Clears the flag only when no sibling subsystem reports a lock and no
                        // animation the group still holds lists this entity, so overlapping locks
                        // are released by the last one.
                        if (!IsAnyLocked(ent) && !IsLocked(ent))
                        {
                            ent.SetFlagComponentState(ci, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the entity's animation component, or, once that is gone, the component passed by
        /// the group event, so the removal handler still sees the ids. For example, with a
        /// StateContext the state id array is returned. For any other context type an error is
        /// logged and null comes back, which both handlers and IsLocked treat as no ids.
        /// </summary>
        private int[] GetLockingIds(AnimationEntity entity, IComponent component = null)
        {
            var animation = entity.hasAnimation ? entity.animation : (component as AnimationComponent);

            if (animation != null)
            {
                switch (_context)
                {
                    case GameContext _:
                        return animation.gameEntityIds;

                    case StateContext _:
                        return animation.stateEntityIds;

                    case ViewContext _:
                        return animation.viewEntityIds;
                }

                LogError($"Unsupported context: {_context.GetType().Name}");
            }

            return null;
        }
    }
}
