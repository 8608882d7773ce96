using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    /// <summary>
    /// Holds the active locale and the registered string sets, and resolves keys and localized
    /// sprites against them.
    /// </summary>
    public interface ILocalizationManager : IDisposable
    {
        /// <summary>
        /// Текущая локаль игры.
        /// </summary>
        [CanBeNull]
        ILocale currentLocale { get; set; }

        void Setup(
            [NotNull] IResourceController resourceController,
            [NotNull] ICommonTaskFactory commonTaskFactory);

        /// <summary>
        /// Adds one string set, which carries its own locale and group name.
        /// </summary>
        void AddStrings([NotNull] ILocalizedStrings value);

        /// <summary>
        /// Three overloads remove string sets by group name, by locale, or by a specific set
        /// instance.
        /// </summary>
        void RemoveStrings([NotNull] string groupName);

        void RemoveStrings([NotNull] ILocale locale);

        void RemoveStrings([NotNull] ILocalizedStrings strings);

        /// <summary>
        /// Возвращает локализованную строку по её ключу из текущего активного набора строк игры.
        /// </summary>
        [NotNull]
        string GetString([NotNull] string key);

        /// <summary>
        /// Проверяет наличие набора строк определённой группы для определённой локали в хранилище.
        /// </summary>
        /// <param name="groupName">Имя группы наборов строк</param>
        /// <param name="locale">Локаль</param>
        bool HasStrings([NotNull] string groupName, [NotNull] ILocale locale);

        /// <summary>
        /// Возвращает спрайт из указанной ключом текущей локали для указанного номера спрайтшита.
        /// </summary>
        /// <param name="key">Ключ для ресурса. Как правило, это ключ перевода в файле локализации.</param>
        /// <param name="sheetName">Имя файла спрайтшита без пути и расширения.</param>
        /// <param name="sheetDirPath">Путь к папке со спрайтшитами БЕЗ завершающего "/".</param>
        [CanBeNull]
        IResource<ISprite> GetSpriteResource([NotNull] string key, string sheetName, string sheetDirPath);
    }
}
