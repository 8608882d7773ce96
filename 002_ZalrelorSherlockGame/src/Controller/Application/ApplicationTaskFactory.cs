/*
 * Creates each task of the application startup flow, plus the rate-app window task, by resolving
 * their dependencies from the injected container. Some tasks are built with explicit constructors
 * and some are resolved whole from the container. A few need a Setup call after resolution before
 * they can execute. CreateStartupSequence returns an empty sequence from the common task factory.
 * The factory keeps no state of its own, and the caller chooses which tasks go into a sequence and
 * in what order.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Game.View.UI.Window.RateApp;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Support.Task;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.View.UI;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
    public class ApplicationTaskFactory : FactoryByDependencyInjection, IApplicationTaskFactory
    {
        #region Constructor

        public ApplicationTaskFactory([NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Создает очередь стартовых тасков.
        /// </summary>
        /// <returns>Стартовая очередь.</returns>
        public ITaskSequence<object> CreateStartupSequence()
        {
            // The sequence is typed object so that startup tasks, which are all ITask<object>, can
            // be added to it.
            var taskFactory = Resolve<ICommonTaskFactory>();
            return taskFactory.CreateSequence<object>();
        }

        public ITask<object> CreateStartupLoadAssets()
        {
            return new StartupLoadAssetsTask(
                Resolve<IResourceController>()
            );
        }

        public ITask<object> CreateStartupLoadOptions()
        {
            return new StartupLoadOptionsTask(
                Resolve<IOptionsController>()
            );
        }

        public ITask<object> CreateStartupLocalizationLoader()
        {
            // Localization loading is delegated to the localization controller, which builds its
            // own task.
            return Resolve<ILocalizationController>().CreateStartupLocalizationLoadTask();
        }

        public ITask<object> CreateStartupInitializeES()
        {
            // It takes no dependencies, so it is constructed directly rather than resolved.
            return new StartupInitializeESTask();
        }

        public ITask<object> CreateStartupInitializeUI()
        {
            return new StartupInitializeUITask(
                Resolve<IUIController>(),
                Resolve<IGameUIController>());
        }

        public ITask<object> CreateStartupAuth([NotNull] IPlayer player)
        {
            // Only player is checked here; the task's own constructor also rejects null for every
            // dependency it receives.
            if (player == null)
                throw new ArgumentNullException(nameof(player));

            return new StartupAuthTask(
                Resolve<IAuthService>(),
                Resolve<IPushNotificationController>(),
                Resolve<ISettingsController>(),
                player
            );
        }

        public ITask<object> CreateStartupPreloadInvestigation()
        {
            return new StartupPreloadInvestigationTask(
                Resolve<IChapterContoller>(),
                Resolve<IInfoService>()
            );
        }

        public ITask<object> CreateStartupSQLiteConnect()
        {
            return new StartupSQLiteConnectTask(
                Resolve<ISQLiteController>()
            );
        }

        public ITask<object> CreateStartupPushNotificationsInitialize()
        {
            // Resolved whole from the container, so its constructor dependencies are supplied
            // there instead of listed here.
            return Resolve<StartupPushNotificationsInitializeTask>();
        }

        public ITask<object> CreateStartupPrepareIntro()
        {
            return Resolve<StartupPrepareIntroTask>();
        }

        public ITask<object> CreateStartupClearTemporaryDirectory()
        {
            return Resolve<StartupClearTemporaryDirectoryTask>();
        }

        public ITask<object> CreateApplicationStartStagePassed(ApplicationStartStage stage)
        {
            // The stage must be set through Setup before the task is returned; executing it
            // without Setup makes it fail its setup check.
            var task = Resolve<ApplicationStartStagePassed>();
            task.Setup(stage);
            return task;
        }

        public ITask<object> CreateShowRateApp([NotNull] IUIRateAppWindow window)
        {
            if (window == null)
                throw new ArgumentNullException(nameof(window));

            // The window is checked before resolution, so a null window throws here rather than
            // when Setup passes it on.
            var task = Resolve<ShowRateAppWindowTask>();
            task.Setup(window);
            return task;
        }

        /// <summary>
        /// Holds no resources of its own, so disposal has nothing to release.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }

        #endregion
    }
}
