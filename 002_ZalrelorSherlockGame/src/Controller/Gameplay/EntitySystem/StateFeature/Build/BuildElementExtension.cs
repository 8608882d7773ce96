/*
 * Attaches build requests to state entities: a BuildElement component with the element type, plus
 * markers that BuildElementSystem reads when it creates the element.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build
{
    using System;
    using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
    using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
    using JetBrains.Annotations;
    using Model.Gameplay;
    using Support;
    
    public static class BuildElementExtension
    {
        public static void AddBuildCombo(
            [NotNull] this StateEntity entity, 
            ComboType comboType = ComboType.None,
            bool activate = false,
            bool generateLighting = true)
        {
            if (entity == null)
            {
                throw new ArgumentNullException();
            }

            // BuildElement is added before the combo type is checked, so it is already present if
            // an unknown type throws below.
            entity.AddBuildElement(ElementType.Combo, activate);

            switch (comboType)
            {
                case ComboType.Line:
                    // Line combos start with Axis2D.None; ComboType.None adds no marker at all.
                    entity.AddLineCombo(Axis2D.None);
                    break;
                case ComboType.Bomb:
                    entity.isBombCombo = true;
                    break;
                case ComboType.Rainbow:
                    entity.isRainbowCombo = true;
                    break;
                case ComboType.Dynamite:
                    entity.isDynamiteCombo = true;
                    break;
                case ComboType.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(comboType), comboType, null);
            }

            // The flag is set only when requested; false leaves it as it was.
            if (generateLighting)
            {
                entity.isLigtningBuild = true;
            }
        }

        public static void AddBuildCrystal([NotNull] this StateEntity entity, ElementColor elementColor = ElementColor.None)
        {
            if (entity == null)
            {
                throw new ArgumentNullException();
            }

            // Crystals are never built with activate set.
            entity.AddBuildElement(ElementType.Crystal, false);
            
            // Without a color, BuildElementSystem falls back to ElementColor.None when creating
            // the crystal.
            if (elementColor != ElementColor.None)
            {
                entity.AddColor(elementColor);
            }
        }
    }
}
