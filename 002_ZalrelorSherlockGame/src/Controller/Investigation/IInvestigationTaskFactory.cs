/*
 * Creates the tasks an investigation runs: starting and restoring it, changing location,
 * completing it, loading its embedded scripts, showing stars and timer windows, and moving each
 * mission action through its steps. Actions follow a simple flow or a timed flow, and several
 * steps have a paired Apply task. Step tasks yield the IMissionAction, while Apply tasks yield
 * object. Every creator except CreateSetLocationScreenElementsVisibility is marked to return
 * non-null.
 */
using System;

using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.PushNotification;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Фабрика заданий расследования.
    /// </summary>
    public interface IInvestigationTaskFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Takes no arguments, unlike CreateStartInvestigation and CreatePlayInvestigationStart,
        /// which need the investigation.
        /// </summary>
        [NotNull]
        ITask<object> CreateRunInvestigation();

        [NotNull]
        ITask<object> CreateStartInvestigation([NotNull] IInvestigation investigation);

        [NotNull]
        ITask<object> CreatePlayInvestigationStart([NotNull] IInvestigation investigation);

        /// <summary>
        /// From here to CreateCompleteAction, every creator takes the investigation, mission and
        /// action, except CreateActionWithTimerStartTimer, which has no investigation. All of them
        /// yield the IMissionAction except that one and CreateActionBeforeChangeChapterApply.
        /// </summary>
        [NotNull]
        ITask<IMissionAction> CreateSimpleAction([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        /// <summary>
        /// The timed flow has separate start, start-timer, time-up and complete tasks.
        /// </summary>
        [NotNull]
        ITask<IMissionAction> CreateStartActionWithTimer([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<object> CreateActionWithTimerStartTimer([NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<IMissionAction> CreateActionWithTimerTimeUp([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<IMissionAction> CreateActionWithTimerComplete([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<IMissionAction> CreateNextChapterActionTask([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<object> CreateActionBeforeChangeChapterApply([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction missionAction);

        [NotNull]
        ITask<IMissionAction> CreateCompleteAction([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        /// <summary>
        /// setupTask defaults to null. Unlike the controller version, the chapter and investigation
        /// must be passed in.
        /// </summary>
        [NotNull]
        ITask<object> CreateChangeLocationInInvestigation([NotNull] IChapter chapter, [NotNull] IInvestigation investigation, [NotNull] ILocation location, ITask<object> setupTask = null);

        [NotNull]
        ITask<object> CreateInvestigationCompleted([NotNull] IInvestigation investigation);

        /// <summary>
        /// Takes only the action, unlike the step tasks.
        /// </summary>
        [NotNull]
        ITask<object> CreateActionCompleted([NotNull] IMissionAction action);

        /// <summary>
        /// Same signature as the controller's, with ushort season and chapter numbers.
        /// </summary>
        [NotNull]
        ITask<IEmbeddedScriptRunner> CreateInvestigationScriptsLoad(ushort season, ushort chapterNum);

        /// <summary>
        /// The Apply counterparts of the simple and timed steps take the same three arguments and
        /// yield object.
        /// </summary>
        [NotNull]
        ITask<object> CreateSimpleActionApply([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<object> CreateActionWithTimerStartApply([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<object> CreateActionWithTimerTimeUpApply([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        [NotNull]
        ITask<object> CreateActionWithTimerCompletedApply([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action);

        /// <summary>
        /// Window tasks receive the window view from the caller.
        /// </summary>
        [NotNull]
        ITask<object> CreateShowActionWithTimerCompleteWindow([NotNull] IMission mission, [NotNull] IChapter chapter, [NotNull] IUIActionTimerCompleteWindow window);

        [NotNull]
        ITask<object> CreateShowNotEnoughStarsWindow([NotNull] IUINotEnoughStarsWindow window);

        /// <summary>
        /// Matches the ISpeedUpActionTimerProduct checkout the controller offers. transactionUid is
        /// non-null but not marked non-empty.
        /// </summary>
        [NotNull]
        ITask<object> CreateSpeedUpActionTimerProductCheckout([NotNull] ISpeedUpActionTimerProduct product, [NotNull] string transactionUid);

        [NotNull]
        ITask<object> CreateInvestigationRestore([NotNull] IInvestigation investigation);

        [NotNull]
        ITask<object> CreateAddActionWithTimerMarkersOnLocation();

        /// <summary>
        /// The one creator with no NotNull on its result, and both visibility flags are nullable.
        /// </summary>
        ITask<object> CreateSetLocationScreenElementsVisibility(bool? isTopVisible, bool? isBottomVisible);
    }
}
