/*
 * Declares a factory of untyped tasks that load localized strings for a given locale. A task can
 * cover startup or one chapter, identified by season and chapter numbers.
 */
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public interface ILocalizationTaskFactory : IFactory
    {
        ITask<object> CreateStartupLocalizationLoadTask([NotNull] ILocale locale);

        ITask<object> CreateLocalizationLoad(ushort season, ushort chapter, [NotNull] ILocale locale);
        
        ITask<object> CreateOriginChapterLocalizationLoad(ushort season, ushort chapter, [NotNull] ILocale locale);
    }
}
