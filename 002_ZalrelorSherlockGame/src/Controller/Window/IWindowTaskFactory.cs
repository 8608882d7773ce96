/*
 * Declares the factory that builds the alert-window task from the window, localized text and
 * title, the offered AlertOption values and a caption for each option.
 */
using System.Collections.Generic;

using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    public interface IWindowTaskFactory : IFactory
    {
        ITask<IResult<AlertOption>> CreateShowAlertWindow([NotNull] IUIAlertWindow window, [NotNull] string localizedText, [NotNull] string localizedTitle,
            AlertOption availableOptions, [NotNull] IDictionary<AlertOption, string> buttonCaptions);
    }
}
