/*
 * Submits authorization requests. Each Auth call asks the auth task factory for a fresh task and
 * queues it on the base service's request queue, and the AuthResponseData result goes to the
 * caller's handler. The factory is owned by the service and disposed with it.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;

// ReSharper disable once CheckNamespace
namespace Zalrelor.Sherlock.Game.Service.EndPoint.Auth
{
    public class AuthService : Core.Service, IAuthService
    {
        [DisposeMode(DisposeModeType.Required)] private IAuthServiceTaskFactory _taskFactory;

        public AuthService(
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IAuthServiceTaskFactory taskFactory)
            : base(commonTaskFactory)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            _taskFactory = taskFactory;
        }

        public void Auth(DidComplete<AuthResponseData> onComplete)
        {
            // A new task is built on each call, so repeated Auth calls queue separate requests.
            var taskAuth = _taskFactory.CreateAuth();
            EnqueueRequest(taskAuth, onComplete);
        }

        protected override void DoManagedDispose()
        {
            _taskFactory?.Dispose();
            _taskFactory = null;
        }
    }
}
