/*
 * Serves as the base for local service factories and gives them one helper that builds a task
 * which fails on execution.
 */
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using System.Runtime.CompilerServices;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl
{
    public abstract class F2PServiceFactory : Factory
    {
        /// <summary>
        /// CallerMemberName fills methodName with the caller's name, so a call from CreateAppRate
        /// gives the error "CreateAppRate is not implemented".
        /// </summary>
        protected ITask<TResponseData> TmpNotImplemented<TResponseData>([CallerMemberName] string methodName = null) where TResponseData : class
        {
            return new TmpNotImplemented<TResponseData>(methodName);
        }
    }
}
