using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class PropertyChangedEventArgsExtension
    {
        /// <summary>
        /// Вернет true если PropertyName аргумента присутствует в наборе.
        /// В случае, если при создании аргумента не было указано ни одно из свойств, вернет true.
        /// </summary>
        public static bool Has(
            [NotNull] this System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs,
            params string[] propertyNames)
        {
            if (propertyChangedEventArgs == null)
                throw new ArgumentNullException(nameof(propertyChangedEventArgs));

            // A null PropertyName means every property changed, so it matches any query, even one
            // with no names.
            if (propertyChangedEventArgs.PropertyName == null)
                return true;

            // Null or empty names with a non-null PropertyName always give false.
            for (int i = 0, n = propertyNames?.Length ?? 0; i < n; i++)
            {
                var name = propertyNames?[i];
                if (propertyChangedEventArgs.PropertyName == name)
                    return true;
            }

            return false;
        }
    }
}
