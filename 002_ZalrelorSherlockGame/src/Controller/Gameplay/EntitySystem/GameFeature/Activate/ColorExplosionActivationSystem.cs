/*
 * Activates rainbow combos by hitting every field element of one color. For each activated rainbow
 * combo that is not collected, destroyed or grid-locked, it takes the color stored on the combo,
 * or else the color most common on the field. It then marks the combo collected and creates one
 * hit intent in the state context for each matching element, with the combo's id as source. Two
 * buffers and a per-color counter array are reused across calls.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class ColorExplosionActivationSystem : ComboActivationSystem, IColorExplosionActivationSystem
    {
        private int[] _colorsCount;
        private StateContext _stateContext;
        private List<GameEntity> _buffer;
        private List<GameEntity> _colorBuffer;
        private IGroup<GameEntity> _colorGroup;
        
        public ColorExplosionActivationSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext
        ) : base(gameContext)
        {
            if (stateContext == null) 
                throw new ArgumentNullException(nameof(stateContext));
            
            _stateContext = stateContext;
            _buffer = new List<GameEntity>();
            _colorBuffer = new List<GameEntity>();
            // Holds one slot per real color: color index 0 is None, so color index k is counted in
            // slot k-1.
            _colorsCount = new int[ElementColorExtension.numColors-1]; //Without any color

            // Holds the candidates for both counting and hitting: colored, positioned field
            // elements that are neither collected nor destroyed.
            _colorGroup = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Color, GameMatcher.FieldElement,GameMatcher.Position)
                .NoneOf(GameMatcher.Collected, GameMatcher.Destroyed));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => context
            .CreateCollector(GameMatcher.AllOf(GameMatcher.RainbowCombo, GameMatcher.ComboActivate)
                .NoneOf(GameMatcher.Collected, GameMatcher.Destroyed,
                    GameMatcher.HitMatchedGridLocked));

        protected override bool Filter(GameEntity entity) =>
            entity.isRainbowCombo && entity.isComboActivate && !entity.isCollected &&
            !entity.isDestroyed && !entity.isHitMatchedGridLocked;

        protected override void Execute(List<GameEntity> entities)
        {
            var stateContext = _stateContext;
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var comboEntity = entities[i];
                // A color set on the combo wins; only without one does the field decide.
                var color = comboEntity.hasComboActivateColor
                    ? comboEntity.comboActivateColor.color
                    : DetermineActivationColor();

                // With no color found, the combo stays uncollected and no hits are made for it in
                // this run.
                if (color != ElementColor.None)
                {
                    // Marking the combo collected before the hits are created also takes it out of
                    // the trigger's matcher.
                    comboEntity.isCollected = true;
                    // GetEntities clears and refills the reused buffer with the group's current
                    // members.
                    var colorElements = _colorGroup.GetEntities(_buffer);
                    var id = comboEntity.GetId();
                    for (int j = 0, countElements = colorElements.Count; j < countElements; j++)
                    {
                        var element = colorElements[j];
                        // Elements locked for animation or targeting, elements of another color,
                        // and elements that IsValidForMatch rejects get no hit intent.
                        if (FilterElement(element, color))
                        {
                            var intent = stateContext.CreateEntity();
                            intent.AddHitIntent(element.position.value);
                            intent.AddSource(id);
                        }
                    }
                }
            }
        }

        private bool FilterElement(GameEntity element, ElementColor color) =>
            !element.isAnimationLocked && !element.isTargetLocked && element.color.value == color &&
            element.IsValidForMatch();
        
        private ElementColor DetermineActivationColor()
        {
            var colorEntities = _colorGroup.GetEntities(_colorBuffer);
            var entityCount = colorEntities.Count;
            
            var colorsCount = _colorsCount;
            var numColors = colorsCount.Length;
            
            for (int i = 0; i < numColors; i++)
                colorsCount[i] = 0;
            
            for (int i = 0; i < entityCount; i++)
            {
                // ToIndex gives 0 for None, which becomes -1 here and is skipped.
                var index = colorEntities[i].color.value.ToIndex() - 1; //None color have be 0 index;
                if (index >= 0)
                    colorsCount[index]++;
            }

            var currentCount = -1;
            ElementColor currentColor = ElementColor.None;
            
            for (int i = 0; i < numColors; i++)
            {
                // Strictly greater keeps the first color on ties. Example: slot counts 3, 5, 5
                // pick slot 1, which maps back through (1+1).ToColor().
                if (colorsCount[i] > currentCount)
                {
                    currentCount = colorsCount[i];
                    currentColor = (i+1).ToColor();
                }
            }
            
            // An empty field leaves every slot at 0; the first slot then sets currentCount to 0,
            // and this check turns that result into None.
            return currentCount<=0 || currentColor==ElementColor.None ? ElementColor.None : currentColor;
        }
    }
}
