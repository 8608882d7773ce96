/*
 * Declares a factory whose methods each return an ITask for one piece of SQLite table work. The
 * work is loading, saving, inserting or removing player, investigation, inventory, mission, scene,
 * game and tutorial records. Load methods are typed by the record or list they produce. Save,
 * insert and remove methods return ITask<object>, so their result carries no typed data. A caller
 * gets the task here and then runs or chains it through the UnityCoreLib task API.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    /// <summary>
    /// PublicAPI tells JetBrains inspections that these members are used from outside, so they
    /// aren't flagged as unused.
    /// </summary>
    [PublicAPI]
    public interface ISQLiteTableTaskFactory : IFactory
    {
        /// <summary>
        /// NotNull on each factory method covers the returned task itself, not the data the task
        /// later produces.
        /// </summary>
        [NotNull]
        ITask<PlayerData> CreateLoadPlayerData();

        /// <summary>
        /// loadLogEntries defaults to false, so a call with no argument doesn't request the log
        /// entries.
        /// </summary>
        [NotNull]
        ITask<CurrentInvestigationData> CreateLoadInvestigationData(bool loadLogEntries = false);

        [NotNull]
        ITask<IList<InvestigationLogEntryData>> CreateLoadInvestigationLogDataList();

        /// <summary>
        ///     Проверяет, существует ли соответствующая запись в логе, и возвращает:
        ///     HasValue: проверка состоялась
        ///     Response: данные о записи или null если записи нет
        /// </summary>
        [NotNull]
        ITask<BoolResponseData> CreateCheckExistsInvestigationLogEntry([NotNull] InvestigationLogEntryData entry);

        /// <summary>
        /// The lookup takes the item type together with the id.
        /// </summary>
        [NotNull]
        ITask<InventoryItemData> CreateLoadInventoryItemData(InventoryItemType type, int itemId);

        /// <summary>
        /// Returns a single game record for one id, while the WithReason variant below returns a
        /// list filtered by finish reason.
        /// </summary>
        [NotNull]
        ITask<PlayerGameData> CreateLoadPlayerGameDataWithId(int gameId);

        [NotNull]
        ITask<IList<PlayerGameData>> CreateLoadPlayerGameDataWithReason(FinishGameReason reason);

        [NotNull]
        ITask<IList<InventoryItemData>> CreateLoadInventoryItemDataList();

        [NotNull]
        ITask<IList<ActiveMissionData>> CreateLoadActiveMissionDataList();

        [NotNull]
        ITask<SceneSaveEntryData> CreateLoadSceneEntryData();

        [NotNull]
        ITask<object> CreateSavePlayerData([NotNull] PlayerData playerData);

        /// <summary>
        /// Player params and settings each have a single-entry and a list form; the list form
        /// passes the whole batch to one task.
        /// </summary>
        [NotNull]
        ITask<object> CreateSavePlayerParam([NotNull] PlayerParamEntryData entryData);

        [NotNull]
        ITask<object> CreateSavePlayerParams([NotNull] IList<PlayerParamEntryData> entries);

        [NotNull]
        ITask<object> CreateSaveSettingsEntry([NotNull] SettingsEntryData entryData);

        [NotNull]
        ITask<object> CreateSaveSettingsEntries([NotNull] IList<SettingsEntryData> entries);

        [NotNull]
        ITask<object> CreateSaveInventoryItemData(InventoryItemData entry);

        [NotNull]
        ITask<object> CreateSaveActiveMission(ActiveMissionData entry);

        [NotNull]
        ITask<object> CreateRemoveActiveMission(ActiveMissionData entry);

        [NotNull]
        ITask<object> CreateRemoveActiveMissions();

        [NotNull]
        ITask<object> CreateRemoveInvestigationLog();

        [NotNull]
        ITask<object> CreateRemoveInvestigationLogEntry(InvestigationLogEntryData entry);

        [NotNull]
        ITask<object> CreateSaveSceneEntryData(SceneSaveEntryData entry);

        [NotNull]
        ITask<object> CreateInsertStartGameEntryTask([NotNull] PlayerGameData gameData);

        [NotNull]
        ITask<object> CreateSaveInvestigationData([NotNull] CurrentInvestigationData investigationData);

        /// <summary>
        ///     Сохраняет предоставленные данные расследования.
        ///     Применимо для инвалидных расследований и расследований, которые были загружены с сервера.
        /// </summary>
        [NotNull]
        ITask<object> CreateSaveInvestigationEntries(IList<InvestigationEntryData> entries);

        /// <summary>
        /// Unlike most methods here, this one has no NotNull on its returned task.
        /// </summary>
        ITask<object> CreateSavePlayerGameData(PlayerGameData entry);

        [NotNull]
        [NotEmpty]
        ITask<object> CreateSaveListPlayerGameData(IList<PlayerGameData> listEntry);

        [NotNull]
        ITask<object> CreateSaveInvestigationLogData([NotNull] InvestigationLogEntryData entryData);

        /// <summary>
        /// This one also carries no NotNull on its returned task.
        /// </summary>
        ITask<object> CreateInsertInvestigationLogData([NotNull] InvestigationLogEntryData entryData);

        [NotNull]
        ITask<object> CreateSaveCompleteTutorial(TutorialCompleteData entry);

        [NotNull]
        ITask<IList<TutorialCompleteData>> CreateLoadCompleteTutorialDataList();
    }
}
