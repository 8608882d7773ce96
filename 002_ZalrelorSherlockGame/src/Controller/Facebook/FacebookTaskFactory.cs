/*
 * Builds ready-to-run Facebook tasks. Each method checks its arguments, resolves a task instance
 * from the dependency injection container, calls that task's Setup and returns it as
 * ITask<object>. The argument checks run before resolving, so a bad call throws without creating a
 * task. The login and token-refresh methods also require the SDK to be initialized when the task
 * is created and throw InvalidOperationException otherwise; the init and logout methods do not
 * check this.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;
using Exception = Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookTaskFactory : FactoryByDependencyInjection, IFacebookTaskFactory
    {
        public FacebookTaskFactory
        (
            [NotNull] IDependencyInjection dependencyInjection

        )
            : base(dependencyInjection)
        {
        }

        public ITask<object> CreateFacebookInitTask
        (
            IFacebookApi facebookApi,
            IFacebookInfo facebookInfo,
            IList<string> permissions,
            HideUnityDelegate onHideUnityCallback
        )
        {
            if (facebookApi == null)
            {
                throw new ArgumentNullException(nameof(facebookApi));
            }
            if (facebookInfo == null)
            {
                throw new ArgumentNullException(nameof(facebookInfo));
            }
            if (permissions == null || permissions.Count == 0)
            {
                // Exception here is the alias for ArgumentNullOrEmptyException, thrown for both a
                // null and an empty permission list.
                throw new Exception(nameof(permissions), permissions);
            }
            if (onHideUnityCallback == null)
            {
                throw new ArgumentNullException(nameof(onHideUnityCallback));
            }

            // The task receives its collaborators through Setup rather than from the container, so
            // it uses the caller's API and info instances.
            var task = Resolve<FacebookInitializeTask>();

            task.Setup(facebookApi, facebookInfo, permissions, onHideUnityCallback);

            return task;
        }

        public ITask<object> CreateFacebookLoginTask
        (
            IFacebookApi facebookApi,
            IFacebookInfo facebookInfo,
            IList<string> permissions
        )
        {
            if (facebookApi == null)
            {
                throw new ArgumentNullException(nameof(facebookApi));
            }
            if (facebookInfo == null)
            {
                throw new ArgumentNullException(nameof(facebookInfo));
            }
            if (permissions == null || permissions.Count == 0)
            {
                throw new Exception(nameof(permissions), permissions);
            }
            // A login task can be created only with an initialized SDK; the task checks this again
            // when it executes, and there it fails rather than throws.
            if (!facebookApi.isInitialized)
            {
                throw new InvalidOperationException("Facebook is not initialized!");
            }

            var task = Resolve<FacebookLoginTask>();

            task.Setup(facebookApi, facebookInfo, permissions);

            return task;
        }

        public ITask<object> CreateFacebookLogoutTask
        (
            IFacebookApi facebookApi,
            IFacebookInfo facebookInfo
        )
        {
            if (facebookApi == null)
            {
                throw new ArgumentNullException(nameof(facebookApi));
            }
            if (facebookInfo == null)
            {
                throw new ArgumentNullException(nameof(facebookInfo));
            }

            var task = Resolve<FacebookLogoutTask>();
            task.Setup(facebookApi, facebookInfo);
            return task;
        }

        public ITask<object> CreateFacebookRefreshAccessTokenTask(IFacebookApi facebookApi)
        {
            if (!facebookApi.isInitialized)
            {
                throw new InvalidOperationException("Facebook is not initialized!");
            }

            // The task repeats the initialization check in DoExecute, where a failed check becomes
            // a task error instead of an exception.
            var task = Resolve<FacebookRefreshAccessTokenTask>();

            task.Setup(facebookApi);

            return task;
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
