/*
 * Turns pending super-combo entities into activated ones. Each Execute snapshots the entities that
 * carry SuperCombo but are not yet activated, collected, destroyed or animation-locked. For each
 * one it looks up the two field elements named by sourceId and targetId, marks both as collected
 * and flags the combo entity as activated. A combo whose elements cannot both be found is left
 * untouched and an error is logged.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.SuperCombo
{
    /// <summary>
    /// Система, активирующая супер-комбо.
    /// </summary>
    public class SuperComboActivateSystem : SystemBase, ISuperComboActivateSystem
    {
        private GameContext _gameContext;

        private Entitas.IGroup<GameEntity> _superComboGroup;
        private List<GameEntity> _superComboBuffer;

        public SuperComboActivateSystem([NotNull] GameContext gameContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            _gameContext = gameContext;
            // Setting SuperComboActivate takes an entity out of this group, so each combo is
            // activated at most once. A combo that fails the lookup stays in the group and is
            // retried, and logged again, on every Execute.
            _superComboGroup = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.SuperCombo)
                                                               .NoneOf(GameMatcher.SuperComboActivate,
                                                                       GameMatcher.Collected,
                                                                       GameMatcher.Destroyed,
                                                                       GameMatcher.AnimationLocked));
            _superComboBuffer = new List<GameEntity>();
        }

        public void Execute()
        {
            var gameContext = _gameContext;

            // The group is copied into the reusable buffer because the component changes made in
            // the loop alter group membership and must not disturb the iteration.
            var superComboEntities = _superComboGroup.GetEntities(_superComboBuffer);
            for (int i = superComboEntities.Count, j = 0; j < i; j++)
            {
                var entity = superComboEntities[j];
                var scc = entity.superCombo;

                var comboSource = gameContext.GetEntityWithId(scc.sourceId);
                var comboTarget = gameContext.GetEntityWithId(scc.targetId);

                // Both ends must resolve. If only one does, nothing is marked, so a combo never
                // collects just half of its pair.
                if (comboSource != null && comboTarget != null)
                {
                    comboSource.isCollected = true;
                    comboTarget.isCollected = true;

                    entity.isSuperComboActivate = true;
                }
                else
                    LogError($"Element for super combo not found! Source: {comboSource}, target: {comboTarget}");
            }

            // Clearing the buffer after the pass keeps it from holding entity references until the
            // next Execute.
            _superComboBuffer.Clear();
        }
    }
}
