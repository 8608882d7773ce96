/*
 * Builds the tasks that show and hide the settings panel, show the settings window and the
 * notification prompt, and load community icons. Panel and icon tasks are constructed directly.
 * The window tasks are obtained from Resolve and then configured through Setup before they are
 * returned, so callers receive tasks ready to execute. The options controller, resource controller
 * and error handler are kept from construction and passed into the tasks that need them.
 * DoManagedDispose clears them, so the create methods that read them must not run after disposal.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model.Player.Settings;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
    public class SettingsTaskFactory : FactoryByDependencyInjection, ISettingsTaskFactory
    {
        private IOptionsController	  	_optionsController;
        private IResourceController  	_resourceController;
        private IErrorHandler			_fbErrorHandler;

		/// <summary>
		/// All three stored dependencies throw when null, so the create methods can use them
		/// without checks; the injection container goes to the base class, which supplies Resolve.
		/// </summary>
		public SettingsTaskFactory(
			[NotNull] IDependencyInjection dependencyInjection,
            [NotNull] IOptionsController optionsController,
            [NotNull] IResourceController resourceController,
            [NotNull] IErrorHandler fbErrorHandler) : base(dependencyInjection)
		{
            if (optionsController == null) { throw new ArgumentNullException(nameof(optionsController)); }
            if (resourceController == null) { throw new ArgumentNullException(nameof(resourceController)); }
            if (fbErrorHandler == null) { throw new ArgumentNullException(nameof(fbErrorHandler)); }

            _optionsController   = optionsController;
            _resourceController  = resourceController;
            _fbErrorHandler  	 = fbErrorHandler;
		}

        public ITask<object> CreateShowSettingsPanel(IUISettingsPanel panel)
        {
            // The settings controller and animation factory are resolved on each call rather than
            // stored, so each panel task gets whatever Resolve returns at that moment.
            return new ShowSettingsPanelTask(Resolve<ISettingsController>(),
                                             Resolve<IUIAnimationFactory>(),
                                             panel);
        }

        public ITask<object> CreateHideSettingsPanel(IUISettingsPanel panel)
        {
            return new HideSettingsPanelTask(Resolve<IUIAnimationFactory>(), panel);
        }

        public ITask<object> CreateShowSettingsWindow(IUISettingsWindow window, IPlayerSettings playerSettings)
        {
            // Only window is checked here; playerSettings passes straight to Setup, which throws
            // on null itself.
            if (window == null) { throw new ArgumentNullException(nameof(window)); }

            // The task is resolved so that its constructor dependencies come from Resolve; Setup
            // must run before it is returned, because Setup hands the window over through
            // SetupComplete.
            var task = Resolve<ShowSettingsWindowTask>();
            task.Setup(window, _optionsController.options,
                               playerSettings, Resolve<ISettingsController>().localSettings,
                               _fbErrorHandler);
            return task;
        }

        public ITask<object> CreateShowEnableNotifyWindow(IUIEnableNotifyWindow window)
        {
            if (window == null) { throw new ArgumentNullException(nameof(window)); }

            var task = Resolve<ShowEnableNotifyWindowTask>();
            task.Setup(window);
            return task;
        }

        public ITask<object> CreateLoadCommunityIcons()
        {
            // options.communities is read when the task is built, so the icons loaded are those
            // listed at that moment.
            return new LoadCommunityIconsTask(_resourceController, _optionsController.options.communities);
        }

        protected override void DoManagedDispose()
        {
            _optionsController  = null;
            _resourceController = null;
            _fbErrorHandler     = null;
        }
    }
}
