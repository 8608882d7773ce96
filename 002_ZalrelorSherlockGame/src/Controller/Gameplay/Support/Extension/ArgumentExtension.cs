using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Расширения для аргументов методов.
    /// </summary>
    public static class ArgumentExtension
    {
        #region Методы (общедоступные)

        /// <summary>
        /// Проверяет, что значение не является null и выбрасывает ArgumentNullException.
        /// </summary>
        /// <param name="value">Проверяемое значение.</param>
        /// <param name="paramName">Имя парметра.</param>
        /// <typeparam name="TValue">Тип значения.</typeparam>
        [Obsolete("Use ?? throw new ArgumentNullException")]
        [NotNull]
        public static TValue NotNull<TValue>(this TValue value, [CanBeNull] string paramName = null) where TValue : class
        {
            // Returns the value itself so the check can be chained inside an expression.
            if (value == null)
            {
                throw new ArgumentNullException(paramName);
            }

            return value;
        }

        /// <summary>
        /// Throws InvalidEnumArgumentException when the value is no declared member of its enum or
        /// is the enum's default (its None).
        /// </summary>
        public static void CheckIsDefinedAndNotDefault<TEnum>(this TEnum value, [CanBeNull] string paramName = null)
            where TEnum : struct, Enum
        {
            if (!Enum.IsDefined(typeof(TEnum), value) || value.Equals(default(TEnum)))
            {
                throw new InvalidEnumArgumentException(paramName, Convert.ToInt32(value), typeof(TEnum));
            }
        }

        #endregion
    }
}
