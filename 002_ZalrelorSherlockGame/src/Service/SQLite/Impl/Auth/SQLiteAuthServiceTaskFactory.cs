/*
 * Builds the authentication task for the SQLite service. CreateAuth resolves a SQLiteAuthTask
 * through the base factory's Resolve and returns it as an ITask of AuthResponseData.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Auth
{
    public class SQLiteAuthServiceTaskFactory : SQLiteServiceTaskFactory, IAuthServiceTaskFactory
    {
        public SQLiteAuthServiceTaskFactory(
            [NotNull] IDependencyInjection dependencyInjection) : base(
            dependencyInjection)
        {
        }

        public ITask<AuthResponseData> CreateAuth()
        {
            var task = Resolve<SQLiteAuthTask>();

            // The parameterless Setup runs before the task is returned, so callers get a task that
            // is already set up.
            task.Setup();

            return task;
        }

        #region Реализация IDisposable

        protected override void DoManagedDispose()
        {
        }

        #endregion
    }
}
