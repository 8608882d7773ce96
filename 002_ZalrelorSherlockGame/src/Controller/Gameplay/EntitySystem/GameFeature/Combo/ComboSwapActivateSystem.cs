/*
 * Turns a swap into combo activation. Each Execute reads the unlocked swap intents of uncollected,
 * non-destroyed entities into a reused buffer, handles only the source side of each pair, and
 * looks up the partner by linked id. Two combo elements become a super combo through the entity
 * factory. Otherwise each side is flagged for activation if it activates on any swap, or if it
 * reacts to color and its partner has a color. The selected item is reset when a super combo is
 * handled or something activates.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo
{
    public class ComboSwapActivateSystem : SystemBase, IComboSwapActivateSystem
    {
        private IEntityFactory _entityFactory;
        private GameContext _gameContext;
        private IGroup<GameEntity> _intentGroup;
        private List<GameEntity> _intentBuffer;

        public ComboSwapActivateSystem(
            [NotNull] IEntityFactory entityFactory,
            [NotNull] GameContext gameContext)
        {
            _entityFactory = entityFactory ?? throw new ArgumentNullException(nameof(entityFactory));
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
            _intentGroup = gameContext.GetGroup(GameMatcher.AllOf(
                GameMatcher.SwapIntent)
                .NoneOf(
                    GameMatcher.SwapIntentLocked,
                    GameMatcher.Collected,
                    GameMatcher.Destroyed));
            _intentBuffer = new List<GameEntity>();
        }

        public void Execute()
        {
            var context = _gameContext;
            var entityFactory = _entityFactory;
            var buffer = _intentBuffer;
            // GetEntities fills the reused buffer, which is cleared at the end so it holds no
            // entities between calls.
            var entities = _intentGroup.GetEntities(buffer);
            var count = entities.Count;

            for (var i = 0; i < count; i++)
            {
                var sourceEntity = entities[i];

                // Only intents marked as source are handled, and each one finds its partner
                // through linkedId.
                if (!sourceEntity.swapIntent.isSource)
                {
                    continue;
                }

                var swapSource = sourceEntity.swapIntent;
                var source = sourceEntity;
                var target = context.GetEntityWithId(swapSource.linkedId);

                // A missing partner only logs a warning, and the loop moves on.
                if (target == null)
                {
                    LogWarn($"Swap target element not found: {swapSource.linkedId}", nameof(Execute));
                    continue;
                }

                if (source.IsComboElement() && target.IsComboElement())
                {
                    var superComboType = source.GetSuperComboType(target);

                    if (superComboType != default)
                    {
                        entityFactory.CreateSuperCombo(superComboType, source.GetId(), target.GetId());
                    }
                    else
                    {
                        LogError($"Not processed combination of combo. " +
                            $"Source element: {source}, target element: {target}");
                    }

                    // The selection resets even when the combination was not recognized.
                    context.ResetSelectedItem();
                }
                else
                {
                    // Example: a color-activatable source swapped with a colored target gets
                    // isComboActivate true and records the target's color. The target activates
                    // only if it is swap-activatable, or color-activatable with a colored source.
                    var isSourceActivatedByColor = source.isComboSwapWithColorActivatable && target.hasColor;
                    var isTargetActivatedByColor = target.isComboSwapWithColorActivatable && source.hasColor;

                    // The flags are assigned, not OR-ed, so a side that meets neither condition
                    // ends with isComboActivate false.
                    target.isComboActivate = target.isComboSwapActivatable || isTargetActivatedByColor;

                    if (isTargetActivatedByColor)
                    {
                        target.AddComboActivateColor(source.color.value);
                    }

                    source.isComboActivate = source.isComboSwapActivatable || isSourceActivatedByColor;

                    if (isSourceActivatedByColor)
                    {
                        source.AddComboActivateColor(target.color.value);
                    }

                    // A plain swap with nothing activated keeps the selection.
                    if (source.isComboActivate || target.isComboActivate)
                    {
                        context.ResetSelectedItem();
                    }
                }
            }

            buffer.Clear();
        }
    }
}
