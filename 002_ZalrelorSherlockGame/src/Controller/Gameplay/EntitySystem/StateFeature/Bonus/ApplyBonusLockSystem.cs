/*
 * Keeps the SelectTargetLocked flag on bonus target-selection entities in step with whether the
 * board is busy. Three groups are watched through their add and remove events: AddBonus animation
 * entities, FieldIdle game entities, and bonus entities in default target selection that have no
 * Target and are not destroyed. The lock holds while any AddBonus animation exists or no FieldIdle
 * entity exists. A new selection entity takes the current lock, and a change in either condition
 * pushes the recomputed value to every selection entity. Subscriptions are made in the constructor
 * and only TearDown removes them.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Bonus
{
    using System;
    using System.Collections.Generic;
    using Component.GameFeature.Animation;
    using Component.GameFeature.Replace;
    using Entitas;
    using JetBrains.Annotations;
    using Support.Extension;
    
    public class ApplyBonusLockSystem: IApplyBonusLockSystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;
        private AnimationContext _animationContext;
        private List<StateEntity> _selectTargetBuffer;

        private IGroup<GameEntity> _fieldIdleGroup;
        private IGroup<StateEntity> _selectTargetGroup;
        private IGroup<AnimationEntity> _animationGroup;

        /// <summary>
        /// Examples: no animations and one idle entity gives false; one animation, or zero idle
        /// entities, gives true.
        /// </summary>
        private bool isLocked => _animationGroup.count > 0 || _fieldIdleGroup.count <= 0; 

        public ApplyBonusLockSystem(
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }
            
            _stateContext = stateContext;
            _gameContext = gameContext;
            _animationContext = animationContext;

            _selectTargetBuffer = new List<StateEntity>();
            
            // Must run after the three contexts are stored, since it builds groups from them and
            // subscribes the handlers.
            InitializeGroups();
        }

        public void TearDown()
        {
            _selectTargetGroup.OnEntityAdded -= OnSelectTargetAdded;
            _selectTargetGroup.OnEntityRemoved -= OnSelectTargetRemoved;
            _animationGroup.OnEntityAdded -= OnAnimationAdded;
            _animationGroup.OnEntityRemoved -= OnAnimationRemoved;
            _fieldIdleGroup.OnEntityAdded -= OnFieldIdleAdded;
            _fieldIdleGroup.OnEntityRemoved -= OnFieldIdleRemoved;
        }

        private void InitializeGroups()
        {
            _animationGroup = _animationContext.GetAnimationGroupById(AnimationId.AddBonus);
            _animationGroup.OnEntityAdded += OnAnimationAdded;
            _animationGroup.OnEntityRemoved += OnAnimationRemoved;
            
            var sourceMatcher = StateMatcher
                .AllOf(StateMatcher.Bonus, StateMatcher.SelectTarget)
                .NoneOf(StateMatcher.Target, StateMatcher.Destroyed);
            _selectTargetGroup = _stateContext.GetGroup(
                new SelectTargetMatcher(sourceMatcher, SelectTargetType.Default));
            _selectTargetGroup.OnEntityAdded += OnSelectTargetAdded;
            _selectTargetGroup.OnEntityRemoved += OnSelectTargetRemoved;
            
            _fieldIdleGroup = _gameContext.GetGroup(GameMatcher.FieldIdle);
            _fieldIdleGroup.OnEntityAdded += OnFieldIdleAdded;
            _fieldIdleGroup.OnEntityRemoved += OnFieldIdleRemoved;
        }
        
        private void OnSelectTargetAdded(IGroup<StateEntity> @group, StateEntity entity, int index, IComponent component)
        {
            // Only sets the flag when locked; a newly added entity is not explicitly unlocked
            // here.
            if (isLocked)
            {
                SetLocked(entity, true);
            }
        }

        private void OnSelectTargetRemoved(IGroup<StateEntity> @group, StateEntity entity, int index, IComponent component)
        {
            // Clears the flag when the entity leaves the group, for example on gaining Target or
            // Destroyed.
            SetLocked(entity, false);
        }

        private void OnAnimationAdded(IGroup<AnimationEntity> @group, AnimationEntity entity, int index, IComponent component)
        {
            // Recomputes only on the 0 to 1 transition, the one addition that can flip isLocked; a
            // second animation changes nothing.
            if (_animationGroup.count == 1)
            {
                UpdateLock();   
            }
        }
        
        private void OnAnimationRemoved(IGroup<AnimationEntity> @group, AnimationEntity entity, int index,
            IComponent component)
        {
            // Recomputes only once the last AddBonus animation is gone.
            if (_animationGroup.count <= 0)
            {
                UpdateLock();
            }
        }
        
        private void OnFieldIdleAdded(IGroup<GameEntity> @group, GameEntity entity, int index,
            IComponent component)
        {
            // Each idle change recomputes, as the count may have crossed zero.
            UpdateLock();
        }
        
        private void OnFieldIdleRemoved(IGroup<GameEntity> @group, GameEntity entity, int index,
            IComponent component)
        {
            UpdateLock();
        }

        private void UpdateLock()
        {
            var shouldLock = isLocked;
            // Works on a snapshot in the reused buffer rather than on the live group.
            var targets = _selectTargetGroup.GetEntities(_selectTargetBuffer);
            var total = targets.Count;
            for (var i = 0; i < total; i++)
            {
                var entity = targets[i];
                SetLocked(entity, shouldLock);
            }
        }

        private void SetLocked(StateEntity entity, bool locked)
        {
            // Disabled entities are skipped, since Entitas does not allow component changes on
            // them.
            if (entity.isEnabled)
            {
                entity.isSelectTargetLocked = locked;
            }
        }
    }
}
