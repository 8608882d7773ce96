/*
 * Builds two static arrays once, in the static constructor. One holds every ComboType value and
 * the other every ElementColor value, each without the member equal to the enum's default of zero.
 */
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    public static class GameplayEnumTypeExtension
    {
        public static readonly ComboType[] comboTypes;
        public static readonly ElementColor[] elementColors;

        static GameplayEnumTypeExtension()
        {
            comboTypes = GetEnumValuesExcept<ComboType>(default(ComboType));
            elementColors = GetEnumValuesExcept<ElementColor>(default(ElementColor));
        }

        /// <summary>
        /// List.Remove drops only the first match and ignores values that are absent. An enum with
        /// no zero member therefore keeps all its values.
        /// </summary>
        private static TEnum[] GetEnumValuesExcept<TEnum>(params TEnum[] values) {
            var list = new List<TEnum>((TEnum[]) Enum.GetValues(typeof(TEnum)));

            foreach (TEnum value in values) list.Remove(value);

            return list.ToArray();
        }
    }
}
