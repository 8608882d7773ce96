/*
 * Base for chapter tasks that sets their error domain to ChapterErrorCode.domain and their default
 * log section to LogSection.Chapter; the non-generic form uses object as its result type.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    public abstract class ChapterTask<TResultData> : TaskBase<TResultData> where TResultData : class
    {
        /// <summary>
        /// Домен для ошибок.
        /// </summary>
        protected override string errorDomain { get { return ChapterErrorCode.domain; } }
        protected override LogSection defaultLogSection { get { return LogSection.Chapter; } }
    }

    public abstract class ChapterTask : ChapterTask<object>
    {
    }
}
