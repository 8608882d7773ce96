/*
 * Marks game entities as locked for booster use while a hammer or explosive booster animation that
 * lists them exists in the animation context. Initialize builds one animation group for each of
 * the two animation ids and subscribes to its add and remove events. When an animation is added,
 * isApplyBoosterLocked is set on every game entity in its gameEntityIds; when it is removed, the
 * flag is cleared. TearDown reads the array that Initialize creates, so Initialize must run first.
 * TearDown also clears both context references, so the instance cannot be initialized again
 * afterwards.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    /// <summary>
    /// Система для блокировки применения бустеров во время выполнения связанных с ним анимаций.
    /// </summary>
    public class ApplyBoosterLockSystem : IApplyBoosterLockSystem
    {
#region BasicComponents
        private GameContext _gameContext;
        private AnimationContext _animationContext;
#endregion

#region Additional
        /// <summary>
        /// Filled by Initialize and read by TearDown to unsubscribe.
        /// </summary>
        private IGroup<AnimationEntity>[] _observingGroups;
#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ApplyBoosterLockSystem([NotNull] AnimationContext animationContext,
            [NotNull] GameContext gameContext)
        {
            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
        }

        /// <inheritdoc />
        public void Initialize()
        {
            var animationContext = _animationContext;
            _observingGroups = new[]
            {
                CreateGroup(animationContext, AnimationId.BoosterHammerApply),
                CreateGroup(animationContext, AnimationId.BoosterExplosiveApply),
            };
        }

        /// <inheritdoc />
        public void TearDown()
        {
            IGroup<AnimationEntity>[] observingGroups = _observingGroups;
            for (int i = 0, c = observingGroups.Length; i < c; i++)
            {
                IGroup<AnimationEntity> observingGroup = observingGroups[i];
                observingGroup.OnEntityAdded -= OnAnimationGroupEntityAdded;
                observingGroup.OnEntityRemoved -= OnAnimationGroupEntityRemoved;
            }

            // The groups and contexts are released here, so the handlers can no longer reach game
            // entities after teardown.
            _observingGroups = null;

            _gameContext = null;
            _animationContext = null;
        }

        private void OnAnimationGroupEntityAdded(Entitas.IGroup<AnimationEntity> group,
            AnimationEntity entity, int index, Entitas.IComponent component)
        {
            SetLocked(entity, true);
        }

        private void OnAnimationGroupEntityRemoved(Entitas.IGroup<AnimationEntity> group,
            AnimationEntity entity, int index, Entitas.IComponent component)
        {
            // A removed entity may no longer have its Animation component, since losing it can be
            // why it left the group. So the ids are taken from the removed component when the
            // event supplies one.
            if (component is AnimationComponent animationComponent)
            {
                SetLocked(false, animationComponent.gameEntityIds);
            }
            else
            {
                // When the removed component is not an AnimationComponent, the entity's own
                // Animation component is used; if it has none, an error is logged.
                SetLocked(entity, false);
            }
        }

        private void SetLocked(AnimationEntity element, bool value)
        {
            // Without an Animation component there are no game entity ids to update, so the change
            // is only logged.
            if (element.hasAnimation)
            {
                SetLocked(value, element.animation.gameEntityIds);
            }
            else
            {
                ULog.Error($"Attempt to change lock state without animation ({element})");
            }
        }

        private void SetLocked(bool value, int[] gameEntityIds)
        {
            GameContext gameContext = _gameContext;
            // A null id array changes nothing.
            if (gameEntityIds != null)
            {
                for (int i = 0, c = gameEntityIds.Length; i < c; i++)
                {
                    // An id may point to an entity that is already gone (null) or flagged
                    // destroyed; both are skipped.
                    GameEntity gameEntity = gameContext.GetEntityWithId(gameEntityIds[i]);
                    if (gameEntity != null && !gameEntity.isDestroyed)
                    {
                        gameEntity.isApplyBoosterLocked = value;
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes both handlers and returns the group, so TearDown can later unsubscribe from
        /// it.
        /// </summary>
        private IGroup<AnimationEntity> CreateGroup(AnimationContext animationContext,
            AnimationId animationId)
        {
            IGroup<AnimationEntity> animationGroup = animationContext.GetAnimationGroupById(animationId);
            animationGroup.OnEntityAdded += OnAnimationGroupEntityAdded;
            animationGroup.OnEntityRemoved += OnAnimationGroupEntityRemoved;
            return animationGroup;
        }
    }
}
