/*
 * Holds two task bases for the local service: a placeholder that fails on every execution, and an
 * abstract base that tags errors and logs with the service domain and section. Neither one has
 * anything to interrupt or release.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;

using ULog = Zalrelor.UnityCoreLib.Core.Logger.ULog;


namespace Zalrelor.Sherlock.Game.Service.F2P.Impl
{
    public class TmpNotImplemented<TResponseData> : Task<TResponseData> where TResponseData : class
    {
        private readonly string _methodName;

        public TmpNotImplemented(string methodName)
        {
            _methodName = methodName;
        }

        protected override void DoExecute()
        {
            // The error uses the service domain with code 0, and its message names the captured
            // method, for example "CreateSaveScene is not implemented".
            Fail(new Error(ServiceErrorCode.domain, 0, _methodName + " is not implemented", "Not implemented"));
        }

        protected override void DoManagedDispose()
        {
        }

        protected override void DoInterrupt()
        {
        }
    }

    /// <summary>
    /// Subclasses only supply DoExecute. Because interrupt and dispose are empty here, subclasses
    /// that call base.DoManagedDispose, as the shop and mouse-name tasks do, run nothing extra.
    /// </summary>
    public abstract class F2PServiceMethodTask<TResponseData> : TaskBase<TResponseData> where TResponseData : class
    {
        protected override string errorDomain
        {
            get { return ServiceErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Service; }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
