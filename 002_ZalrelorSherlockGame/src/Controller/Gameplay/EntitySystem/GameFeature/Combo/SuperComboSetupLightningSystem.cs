/*
 * Prepares lightning for activated super combos. For each entity with a SuperCombo component that
 * gains SuperComboActivate, it looks up the source and target elements by the ids stored in the
 * super combo. On each one that already has LightningGenerate, it replaces the second value with
 * SuperComboLightningSource and keeps the count. Elements without LightningGenerate are left
 * unchanged, and a missing element only logs a warning, so the other side is still processed.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo
{
    public class SuperComboSetupLightningSystem : ReactiveSystemBase<GameEntity>, ISuperComboSetupLightningSystem
    {
        private const int SuperComboLightningSource = 2;

        private GameContext _gameContext;

        public SuperComboSetupLightningSystem(GameContext gameContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.SuperCombo,
                GameMatcher.SuperComboActivate)
                .NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasSuperCombo && entity.isSuperComboActivate;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var context = _gameContext;

            for (int i = 0, cnt = entities.Count; i < cnt; i++)
            {
                var entity = entities[i];
                var superCombo = entity.superCombo;
                var sourceEntity = context.GetEntityWithId(superCombo.sourceId);
                var targetEntity = context.GetEntityWithId(superCombo.targetId);

                if (sourceEntity != null)
                {
                    if (sourceEntity.hasLightningGenerate)
                    {
                        // Replace carries the current count over, for example a count of 3 stays 3
                        // and only the second value becomes SuperComboLightningSource.
                        sourceEntity.ReplaceLightningGenerate(sourceEntity.lightningGenerate.count,
                            SuperComboLightningSource);
                    }
                }
                else
                {
                    LogWarn($"Source element of super combo not found. {superCombo}");
                }

                if (targetEntity != null)
                {
                    if (targetEntity.hasLightningGenerate)
                    {
                        targetEntity.ReplaceLightningGenerate(targetEntity.lightningGenerate.count,
                            SuperComboLightningSource);
                    }
                }
                else
                {
                    LogWarn($"Target element of super combo not found. {superCombo}");
                }
            }
        }
    }
}
