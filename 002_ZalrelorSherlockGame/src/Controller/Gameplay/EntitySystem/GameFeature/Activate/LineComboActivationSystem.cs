/*
 * Activates line combos by sending hits along a row or a column. It handles each activated line
 * combo that is positioned and not collected, activation-locked, destroyed or grid-locked. The
 * combo is marked collected, and the code walks outward from it in both directions. Every live
 * main-layer element it reaches gets a hit intent sourced to the combo, until the walk meets the
 * field edge or a blocking element. Nothing is done when the game context has no field component.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class LineComboActivationSystem : ComboActivationSystem, ILineComboActivationSystem
    {
        private StateContext _stateContext;
        public LineComboActivationSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext
        ) : base(gameContext)
        {
            if (stateContext == null) 
                throw new ArgumentNullException(nameof(stateContext));
            
            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => context
            .CreateCollector(GameMatcher.AllOf(GameMatcher.LineCombo, GameMatcher.Position, GameMatcher.ComboActivate)
                .NoneOf(GameMatcher.Collected, GameMatcher.ActivationLocked, GameMatcher.Destroyed, GameMatcher.HitMatchedGridLocked));

        protected override bool Filter(GameEntity entity) => entity.hasPosition && entity.hasLineCombo &&
                                                             entity.isComboActivate && !entity.isCollected &&
                                                             !entity.isActivationLocked && !entity.isDestroyed &&
                                                             !entity.isHitMatchedGridLocked;

        protected override void Execute(List<GameEntity> entities)
        {
            var gameContext = _gameContext;
            var stateContext = _stateContext;
            var fieldComponent = gameContext.hasField ? gameContext.field : null;
            
            // Without a field the bounds are unknown, so the batch is dropped and the combos stay
            // uncollected.
            if (fieldComponent == null)
                return ;
            
            var fieldWidth = fieldComponent.width;
            var fieldHeight = fieldComponent.height;
            
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var comboEntity = entities[i];
                var axis = comboEntity.lineCombo.effectAxis;

                var dx = 1;
                var dy = 0;
                // Any axis other than Vertical sweeps horizontally: the step (1,0) follows a row
                // and (0,1) a column.
                if (axis == Axis2D.Vertical)
                {
                    dx = 0;
                    dy = 1;
                }

                comboEntity.isCollected = true;
                
                var comboEntityId = comboEntity.GetId();
                var position = comboEntity.position.value;
                
                // Two sweeps with opposite steps cover both sides; the combo's own cell is never
                // part of either.
                HitLine(gameContext, stateContext, position, comboEntityId, dx, dy, fieldWidth, fieldHeight);
                HitLine(gameContext, stateContext, position, comboEntityId, -dx, -dy, fieldWidth, fieldHeight);
            }
        }

        private void HitLine([NotNull]GameContext gameContext, [NotNull]StateContext stateContext,
            Position position,
            int comboEntityId,
            int dx, int dy,
            int fw, int fh)
        {
            // The walk starts one step away from the combo. Example: for a combo at (3,2) on a
            // field 8 wide, horizontal, one side visits x 4 to 7 and the other visits x 2, 1 and
            // 0.
            var x = position.x + dx;
            var y = position.y + dy;
            bool explosiveWaveBlock = false;
            
            while (x >= 0 && x < fw && y >= 0 && y < fh && !explosiveWaveBlock)
            {
                var pos = new Position(x, y);
                var element = gameContext.GetMainLayerElementAtPos(pos);
                
                // Empty or destroyed cells get no intent, but they do not stop the walk.
                if (element != null && !element.isDestroyed)
                {
                    // A blocking element is still hit, and the loop ends after it. If (5,2) blocks
                    // in the example above, that side hits only x 4 and 5.
                    explosiveWaveBlock = element.isExplosiveWaveBlock;
                    
                    var intent = stateContext.CreateEntity();
                    intent.AddHitIntent(pos);
                    intent.AddSource(comboEntityId);
                    
                    // The block flag is copied onto the intent for the cell that stopped the
                    // sweep.
                    if (explosiveWaveBlock)
                        intent.isExplosiveWaveBlock = true;
                }
                
                x += dx;
                y += dy;
            }
        }
    }
}
