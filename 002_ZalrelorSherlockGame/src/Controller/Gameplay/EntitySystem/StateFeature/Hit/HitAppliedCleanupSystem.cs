/*
 * During the cleanup phase, flags every state entity in the hit-applied group as destroyed, using
 * a list buffer that is reused across frames.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit
{
    using StateEntities = List<StateEntity>;

    public class HitAppliedCleanupSystem : SystemBase, IHitAppliedCleanupSystem
    {
        private StateEntities _buffer;
        private Entitas.IGroup<StateEntity> _hitAppliedGroup;

        public HitAppliedCleanupSystem([NotNull] StateContext stateContext)
        {
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));

            _hitAppliedGroup = stateContext.GetGroup(StateMatcher.HitApplied);
            _buffer = new StateEntities();
        }

        public void Cleanup()
        {
            var buffer = _buffer;
            // The group is copied into the buffer before entities are marked, so changes to the
            // group during marking do not disturb the pass. Clearing afterwards leaves the buffer
            // empty for the next frame.
            _hitAppliedGroup.GetEntities(buffer).MarkDestroyed();
            buffer.Clear();
        }
    }
}
