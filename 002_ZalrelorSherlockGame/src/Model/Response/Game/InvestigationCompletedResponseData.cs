/*
 * Response payload for a finished investigation: an optional array of prizes and an optional log
 * entry, and either may be null.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Prize;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Response.Game
{
    public class InvestigationCompletedResponseData : IData
    {
        [CanBeNull]
        public PrizeData[] prizes { get; set; }

        [CanBeNull]
        public IInvestigationLogEntry logEntry { get; set; }
    }
}
