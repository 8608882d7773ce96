/*
 * Turns each bonus move on the field into a randomly chosen combo at the same cell. GetTrigger
 * collects entities that have both a position and a bonus-move activation intent and that carry
 * none of the destroyed or lock flags. Filter checks the same conditions again when Execute runs.
 * Execute picks one of three combo kinds, places the new combo at the bonus move's position with a
 * view update and a turning animation, and then marks the original as replaced and destroyed.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// Система активации бонусных ходов.
    /// </summary>
    public class ApplyBonusMovesSystem : Entitas.ReactiveSystem<GameEntity>, IApplyBonusMovesSystem
    {
#region BasicComponents
        IEntityFactory _entityFactory;

        IRandomGenerator _randomGenerator;
#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ApplyBonusMovesSystem([JetBrains.Annotations.NotNull] IEntityFactory entityFactory,
            [JetBrains.Annotations.NotNull] IRandomGenerator randomGenerator,
            [JetBrains.Annotations.NotNull] GameContext gameContext) : base(
            gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _entityFactory = entityFactory ?? throw new ArgumentNullException(nameof(entityFactory));
            _randomGenerator = randomGenerator ?? throw new ArgumentNullException(nameof(randomGenerator));
        }

        /// <inheritdoc />
        protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            // The NoneOf part means a locked bonus move is skipped for now. Once its lock
            // component is removed, the entity enters the matching group and is collected then.
            var boosterMoveActivateMatcher = GameMatcher.AllOf(GameMatcher.Position, GameMatcher.BonusMoveActivationIntent)
                .NoneOf(
                    GameMatcher.Destroyed, GameMatcher.SpendBonusMoveLocked, GameMatcher.BonusMoveComboCreationLocked);

            return context.CreateCollector(boosterMoveActivateMatcher);
        }

        /// <inheritdoc />
        protected override bool Filter(GameEntity entity)
        {
            // Components can change between collection and Execute, so each entity is checked
            // again here with the same conditions as the trigger.
            return entity.hasPosition && entity.isBonusMoveActivationIntent && !entity.isDestroyed
                                      && !entity.isBonusMoveComboCreationLocked
                                      && !entity.isSpendBonusMoveLocked;
        }

        /// <inheritdoc />
        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, c = entities.Count; i < c; i++)
            {
                GameEntity bonusMove = entities[i];

                GameEntity newCombo = null;
                // Cases 0, 1 and 2 each map to one combo kind. Any other value leaves newCombo
                // null, and the bonus move is then kept as it is.
                int randomBoosterIndex = _randomGenerator.Next(0, 3);

                switch (randomBoosterIndex)
                {
                    case 0:
                        newCombo = _entityFactory.CreateLineCombo(Support.Axis2D.Horizontal, true);
                        break;
                    case 1:
                        newCombo = _entityFactory.CreateLineCombo(Support.Axis2D.Vertical, true);
                        break;
                    case 2:
                        newCombo = _entityFactory.CreateBombCombo(true);
                        break;
                }

                // The bonus move is destroyed only when a replacement was created, so this system
                // never leaves its cell empty.
                if (newCombo != null)
                {
                    // The combo takes over the bonus move's cell. TurningBonus is also the
                    // animation id that BonusActivationLockSystem watches in the animation
                    // context.
                    newCombo.AddPosition(bonusMove.position.value);
                    newCombo.isUpdateViewPosition = true;
                    newCombo.AddAnimationIntent(Component.GameFeature.Animation.AnimationId.TurningBonus);

                    // Both flags are set, so other systems can tell that this element was replaced
                    // and did not just vanish.
                    bonusMove.isReplaced = true;
                    bonusMove.isDestroyed = true;
                }
            }
        }
    }
}
