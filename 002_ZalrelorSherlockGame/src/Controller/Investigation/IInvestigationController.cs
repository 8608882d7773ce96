/*
 * Central controller for an investigation. It also serves as the mission-action context, a data
 * context and the checkout for speed-up-timer products. Setup takes thirteen collaborators,
 * including an IInvestigationTaskFactory. Each Create method has a counterpart in that factory,
 * often without the investigation, chapter, action or window argument. Two events report a new
 * investigation and state changes.
 */
using System;

using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Контроллер расследования.
    /// </summary>
    public interface IInvestigationController : IController, IMissionActionContext, IDataContext, IPurchaseCheckout<ISpeedUpActionTimerProduct>
    {
        /// <summary>
        /// Plain EventHandler events, so subscribers get only the sender and EventArgs.
        /// </summary>
        event EventHandler NewInvestigation;
        event EventHandler InvestigationStateChanged;

        /// <summary>
        /// Nullable and settable from outside, so code that needs the current investigation must
        /// handle the case where there is none.
        /// </summary>
        [CanBeNull]
        IInvestigation investigation { get; set; }

        /// <summary>
        /// All thirteen dependencies are non-null. The two factories build investigation models and
        /// the tasks that act on them.
        /// </summary>
        void Setup([NotNull] IUIController uiController,
            [NotNull] IChapterContoller chapterController,
            [NotNull] IPlayerController playerController,
            [NotNull] IWindowController windowController,
            [NotNull] IPurchaseController purchaseController,
            [NotNull] IProductStorageController productStorageController,
            [NotNull] IAnalyticsController analyticsController,
            [NotNull] IInputController inputController,
            [NotNull] INotebookController notebookController,
            [NotNull] IOptionsController optionsController,
            [NotNull] IPushNotificationController pushNotificationController,
            [NotNull] IInvestigationFactory investigationFactory,
            [NotNull] IInvestigationTaskFactory taskFactory);

        void StartInvestigation();
        void InvestigationRestored();
        void SpeedUpTimer([NotNull] IMissionAction action, ItemAcquireContext context);
        void ChangeLocation([NotNull] ILocation location);
        [NotNull]
        ITask<object> CreateRunInvestigation();

        /// <summary>
        /// setupTask is optional and defaults to null. The factory counterpart also takes the
        /// chapter and investigation.
        /// </summary>
        [NotNull]
        ITask<object> CreateChangeLocationInInvestigation([NotNull] ILocation location, ITask<object> setupTask = null);

        [NotNull]
        ITask<object> CreateInvestigationCompletedTask();

        /// <summary>
        /// season and chapterNum are ushort, so each is limited to 0–65535.
        /// </summary>
        [NotNull]
        ITask<IEmbeddedScriptRunner> CreateInvestigationScriptsLoad(ushort season, ushort chapterNum);

        [NotNull]
        ITask<object> CreateActionCompletedTask();

        [NotNull]
        ITask<object> CreateShowActionWithTimerCompleteWindow([NotNull] IMission mission);

        [NotNull]
        ITask<object> CreateShowNotEnoughStarsWindow();

        [NotNull]
        ITask<object> CreateInvestigationRestore();

        [NotNull]
        ITask<object> CreateAddActionWithTimerMarkersOnLocation();

        /// <summary>
        /// The top and bottom flags are nullable, and a reason string is passed. The task version
        /// below takes no reason.
        /// </summary>
        void SetLocationScreenElementsVisibility(bool? isTopVisible, bool? isBottomVisible, string reason);

        /// <summary>
        /// Unlike the other task creators here, its result carries no NotNull mark.
        /// </summary>
        ITask<object> CreateSetLocationScreenElementsVisibility(bool? isTopVisible, bool? isBottomVisible);
    }
}
