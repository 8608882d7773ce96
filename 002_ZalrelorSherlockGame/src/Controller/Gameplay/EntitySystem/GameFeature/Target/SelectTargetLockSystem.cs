/*
 * Keeps the TargetLocked flag of field elements in step with two kinds of lock: membership in a
 * group built from element-lock components, and being referenced by a state entity's Target.
 * Handlers subscribed in the constructor set the flag when either lock appears. They clear it only
 * when neither still applies, so an element stays locked while anything still holds it. TearDown
 * removes all four handlers.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target
{
    /// <summary>
    /// Система, блокирующая цели.
    /// </summary>
    public class SelectTargetLockSystem : ISelectTargetLockSystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;

        private IGroup<GameEntity> _gameGroup;
        private IGroup<StateEntity> _stateGroup;

        private List<StateEntity> _stateBuffer;

        public SelectTargetLockSystem([NotNull] StateContext stateContext,
                                      [NotNull] GameContext gameContext)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }

            _stateContext = stateContext;
            _gameContext = gameContext;
            _stateBuffer = new List<StateEntity>();

            InitializeGroups();
        }

        /// <summary>
        /// Without these removals the groups would keep calling into this system's handlers.
        /// </summary>
        public void TearDown()
        {
            var gameGameGroup = _gameGroup;
            var stateGameGroup = _stateGroup;

            gameGameGroup.OnEntityAdded -= OnGameGroupEntityAdded;
            gameGameGroup.OnEntityRemoved -= OnGameGroupEntityRemove;

            stateGameGroup.OnEntityAdded -= OnStateGroupEntityAdded;
            stateGameGroup.OnEntityRemoved -= OnStateGroupEntityRemove;
        }

        private void InitializeGroups()
        {
            // Starts from every game component index implementing IElementLockedComponent, then
            // removes one index and adds another. The AnyOf matcher is built from exactly this
            // adjusted set.
            var gameLockedIndeces = new List<int>(_gameContext.FindImplIndices<IElementLockedComponent>());
            gameLockedIndeces.Remove(88);
            gameLockedIndeces.Add(87);

            _gameGroup = _gameContext.GetGroup(Matcher<GameEntity>.AnyOf(gameLockedIndeces.ToArray()));

            // State entities with a Target. The handlers below read target.entityId to find the
            // game element each one points at.
            _stateGroup = _stateContext.GetGroup(new TargetIdMatcher(StateMatcher.Target));

            _gameGroup.OnEntityAdded += OnGameGroupEntityAdded;
            _gameGroup.OnEntityRemoved += OnGameGroupEntityRemove;

            _stateGroup.OnEntityAdded += OnStateGroupEntityAdded;
            _stateGroup.OnEntityRemoved += OnStateGroupEntityRemove;
        }

        private void OnGameGroupEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            UpdateLocked(entity, true);
        }

        private void OnGameGroupEntityRemove(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            int id = entity.GetId();

            // The element has left the lock group, but if any state Target still names its id it
            // must stay locked, so the method returns without clearing the flag.
            var stateTargets = _stateGroup.GetEntities(_stateBuffer);
            for (int i = stateTargets.Count, j = 0; j < i; j++)
            {
                var stateTarget = stateTargets[j];

                if (stateTarget.target.entityId == id)
                {
                    return;
                }
            }

            UpdateLocked(entity, false);
        }

        private void OnStateGroupEntityAdded(IGroup<StateEntity> group, StateEntity entity, int index, IComponent component)
        {
            var targetGameEntity = _gameContext.GetEntityWithId(entity.target.entityId);
            if (targetGameEntity != null)
                UpdateLocked(targetGameEntity, true);
        }

        private void OnStateGroupEntityRemove(IGroup<StateEntity> group, StateEntity entity, int index, IComponent component)
        {
            // On removal the Target may already be gone from the entity, so the id comes from the
            // removed component passed to the handler. It falls back to the entity's current
            // Target only when that component is not a TargetComponent.
            var targetId = (component as TargetComponent)?.entityId ?? entity.target.entityId;
            var targetGameEntity = _gameContext.GetEntityWithId(targetId);
            // The flag is kept while the element is still in the lock group, since that lock still
            // applies.
            if (targetGameEntity != null && !_gameGroup.ContainsEntity(targetGameEntity))
            {
                UpdateLocked(targetGameEntity, false);
            }
        }

        private void UpdateLocked(GameEntity element, bool locked)
        {
            // Entities that are not enabled are left unchanged.
            if (element.isEnabled)
                element.isTargetLocked = locked;
        }
    }
}
