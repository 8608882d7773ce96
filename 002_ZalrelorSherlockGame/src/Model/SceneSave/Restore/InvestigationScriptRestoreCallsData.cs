/*
 * Pairs a script string with the list of call strings used when restoring it.
 */
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Model.SceneSave.Restore
{
    public class InvestigationScriptRestoreCallsData
    {
        public string script { get; set; }
        public IList<string> calls { get; set; }
    }
}
