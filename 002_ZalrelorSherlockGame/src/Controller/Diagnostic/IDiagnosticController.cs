/*
 * Declares the game-facing diagnostic controller. Setup supplies gameplay history, windows, the
 * update manager, the task and model factories, and the IDiagnosticApi. CreateInit then yields an
 * initialization task. Callers log errors and warnings, report unhandled errors, and send or show
 * user reports.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Application;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    /// <summary>
    /// Контроллер для работы с диагностикой.
    /// </summary>
    public interface IDiagnosticController : IController
    {
        void Setup([NotNull] IGameplayHistoryController gameplayHistoryController,
            [NotNull] IWindowController windowController,
            [NotNull] IUpdateManager updateManager,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IDiagnosticModelFactory modelFactory,
            [NotNull] IDiagnosticTaskFactory taskFactory,
            [NotNull] IDiagnosticApi api);



        [NotNull]
        ITask<object> CreateInit();

        void LogError([NotNull, NotEmpty]string message);

        void LogWarning([NotNull, NotEmpty]string message);

        void ErrorOccur([NotNull, NotEmpty]string message);

        /// <summary>
        /// The description and email are optional and default to null. sendSpace tells where the
        /// report came from.
        /// </summary>
        void UserReport([NotNull, NotEmpty] string message, bool sendScreenshot, DiagnosticSendSpace sendSpace, string description = null, string email = null);

        /// <summary>
        /// Takes the same message, screenshot flag and send space as UserReport, but has no
        /// description or email. This matches CreateShowBugReporting in the task factory.
        /// </summary>
        void ShowUserReportWindow([NotNull, NotEmpty]string message, bool sendScreenshot, DiagnosticSendSpace sendSpace);
    }
}
