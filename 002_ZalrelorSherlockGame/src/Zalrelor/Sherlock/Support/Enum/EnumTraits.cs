using System;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Enum
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "StaticMemberInGenericType")]
    public static class EnumTraits<TEnum> where TEnum : struct, System.Enum, IConvertible
    {
        private static TEnum[] _values;

        /// <summary>
        /// Массив всех объявленных значений Enum.
        /// </summary>
        public static TEnum[] values => _values ?? (_values = (TEnum[]) System.Enum.GetValues(typeof(TEnum)));

        /// <summary>
        /// Возвращает true если указанное значение объявлено в этом енаме
        /// </summary>
        public static bool IsValid(TEnum value)
        {
            // Flag combinations that are not declared as their own members are reported as
            // invalid.
            return values.Contains(value);
        }
    }
}
