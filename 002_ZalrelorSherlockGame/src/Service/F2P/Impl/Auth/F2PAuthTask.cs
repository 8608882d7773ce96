/*
 * Authenticates locally: on execution it logs one info line and succeeds at once with a newly
 * constructed AuthResponseData.
 */
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.UnityCoreLib.Task;
using ULog = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl.Auth
{
    public class F2PAuthTask : F2PServiceMethodTask<AuthResponseData>
    {
        protected override void DoExecute()
        {
            ULog.Info("Auth");
            Succeed(new AuthResponseData());
        }
    }
}
