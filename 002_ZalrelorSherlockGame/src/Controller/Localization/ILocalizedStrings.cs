using Zalrelor.Sherlock.Game.Component.Manager;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    /// <summary>
    /// One named group of localized strings for a single locale.
    /// </summary>
    public interface ILocalizedStrings
    {
        /// <summary>
        /// Reports whether the set holds any strings.
        /// </summary>
        bool isEmpty { get; }

        /// <summary>
        /// Локаль.
        /// </summary>
        [NotNull]
        ILocale locale { get; }

        /// <summary>
        /// Имя группы строк (значение свойства GroupName из описания класса).
        /// </summary>
        [NotNull]
        string groupName { get; }

        /// <summary>
        /// Both key and value must be non-null.
        /// </summary>
        void AddString([NotNull] string key, [NotNull] string value);

        /// <summary>
        /// Возвращает локализованную строку по её ключу.
        /// </summary>
        /// <returns>
        /// Если ключ не найден, то вернётся null.
        /// </returns>
        [CanBeNull]
        string GetString([NotNull] string key);
    }
}
