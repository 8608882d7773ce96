/*
 * Maps gameplay enum values to configured numbers: a combo type to its bonus coin reward, and a
 * level difficulty to a star multiplier. Both helpers reject a null options argument and throw
 * InvalidEnumArgumentException for enum values they have no case for.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Model.Options
{
    public static class OptionsExtension
    {
        /// <summary>
        /// Returns the coins granted for activating a combo of the given type; with OptionsData's
        /// initial values, for example, Line yields 1 and Dynamite yields 3. Any ComboType besides
        /// Line, Bomb, Rainbow and Dynamite throws.
        /// </summary>
        public static int GetCoinsByComboType([NotNull] this IOptions options, ComboType comboType)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));

            switch (comboType)
            {
                case ComboType.Line:
                    return options.bonusCoinsActivationLine;
                case ComboType.Bomb:
                    return options.bonusCoinsActivationBomb;
                case ComboType.Rainbow:
                    return options.bonusCoinsActivationRainbow;
                case ComboType.Dynamite:
                    return options.bonusCoinsActivationDynamite;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException(nameof(comboType), (int) comboType,
                        typeof(ComboType));
            }
        }

        /// <summary>
        /// Star multiplier for a level's difficulty: Normal is always 1, Hard and Hardest share the
        /// configured value, and anything else throws.
        /// </summary>
        public static int GetStarMultiplierByLevelDifficulty([NotNull] this IOptions options, LevelDifficulty value)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));

            switch (value)
            {
                case LevelDifficulty.Normal:
                    return 1;
                case LevelDifficulty.Hard:
                case LevelDifficulty.Hardest:
                    return options.starsLevelDifficultyMultiplier;
            }

            throw new System.ComponentModel.InvalidEnumArgumentException(nameof(value), (int) value, typeof(LevelDifficulty));
        }
    }
}
