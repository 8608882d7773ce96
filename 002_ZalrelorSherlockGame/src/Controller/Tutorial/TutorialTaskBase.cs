/*
 * Gives tutorial tasks the tutorial error domain and log section; the non-generic variant fixes
 * the result type to object for tasks that return no data.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    public abstract class TutorialTaskBase<TResultData> : TaskBase<TResultData>
    {
        protected override string errorDomain => TutorialErrorCode.domain;
        protected override LogSection defaultLogSection => LogSection.Tutorial;
    }

    public abstract class TutorialTaskBase : TutorialTaskBase<object>
    {
    }
}
