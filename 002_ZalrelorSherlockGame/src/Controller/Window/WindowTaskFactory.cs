/*
 * Builds alert-showing tasks. CreateShowAlertWindow checks its arguments, resolves a
 * ShowAlertWindowTask through the dependency injection object given to the base class, configures
 * it with Setup and returns it.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    public class WindowTaskFactory : FactoryByDependencyInjection, IWindowTaskFactory
    {
        public WindowTaskFactory([NotNull]IDependencyInjection dependencyInjection) 
            : base(dependencyInjection)
        {
        }

        public ITask<IResult<AlertOption>> CreateShowAlertWindow(IUIAlertWindow window, 
            string localizedText, string localizedTitle, 
            AlertOption availableOptions, IDictionary<AlertOption, string> buttonCaptions)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window");
            }

            // These checks match those in ShowAlertWindowTask.Setup, so bad text, title or
            // captions throw before any task is resolved; the window null check is made only in
            // this method.
            if (String.IsNullOrEmpty(localizedText))
            {
                throw new ArgumentNullOrEmptyException("localizedText", localizedText);
            }

            if (String.IsNullOrEmpty(localizedTitle))
            {
                throw new ArgumentNullOrEmptyException("localizedTitle", localizedTitle);
            }

            if (buttonCaptions == null)
            {
                throw new ArgumentNullException("buttonCaptions");
            }

            var obj = Resolve<ShowAlertWindowTask>();
            // Setup is called before returning, so callers receive a task that already holds its
            // window and alert data and needs only to be executed.
            obj.Setup(window, localizedText, localizedTitle, availableOptions, buttonCaptions);
            return obj;
        }

        /// <summary>
        /// The factory holds nothing of its own to release.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}
