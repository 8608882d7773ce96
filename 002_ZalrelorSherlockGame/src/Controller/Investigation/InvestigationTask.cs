/*
 * Gives every investigation task the investigation error domain and log section. The non-generic
 * form serves tasks whose result carries no data, and its result is typed as object.
 */
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public abstract class InvestigationTask<TResultData> : TaskBase<TResultData>
    {
        protected override string errorDomain
        {
            get
            {
                return InvestigationErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Investigation;
            }
        }
    }

    public abstract class InvestigationTask : InvestigationTask<object>
    {
    }
}
