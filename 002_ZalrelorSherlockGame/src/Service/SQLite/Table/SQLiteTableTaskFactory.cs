/*
 * Creates the SQLite table tasks for player, investigation, inventory, mission, scene, settings
 * and tutorial data, all sharing one ISQLiteController. Most methods only choose a generic task
 * type. For filtered queries they also build a WHERE text with WhereAnd, whose ? placeholders are
 * filled by the arguments that follow, in the same order. Load methods return tasks that produce
 * the data, while save and remove methods return tasks of object. A few tasks also receive this
 * factory, and one receives the common task factory as well.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data.SaveRecord;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Service.SQLite.Table.Investigation;
using Zalrelor.Sherlock.Game.Service.SQLite.Table.PlayerParam;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    public class SQLiteTableTaskFactory : Controller.Factory, ISQLiteTableTaskFactory
    {
        private ISQLiteController _controller;
        private ICommonTaskFactory _commonTaskFactory;

        /// <summary>
        /// Both dependencies are required, and every task built later receives the same controller.
        /// </summary>
        public SQLiteTableTaskFactory([NotNull] ISQLiteController controller, [NotNull] ICommonTaskFactory commonTaskFactory)
        {
            if (controller == null)
                throw new ArgumentNullException(nameof(controller));
            if (commonTaskFactory == null)
                throw new ArgumentNullException(nameof(commonTaskFactory));

            _controller = controller;
            _commonTaskFactory = commonTaskFactory;
        }

        #region ISQLiteTableTaskFactory

        public ITask<PlayerData> CreateLoadPlayerData()
        {
            return new SQLiteLoadPlayerDataTask(_controller);
        }

        /// <summary>
        /// Passes this factory into the task together with the loadLogEntries flag.
        /// </summary>
        public ITask<CurrentInvestigationData> CreateLoadInvestigationData(bool loadLogEntries = false)
        {
            return new SQLiteLoadInvestigationDataTask(_controller, this, loadLogEntries);
        }

        public ITask<IList<InvestigationLogEntryData>> CreateLoadInvestigationLogDataList()
        {
            return new SQLiteLoadEntryListTask<InvestigationLogEntryData>(_controller);
        }

        /// <summary>
        /// A log entry is identified by three columns, giving mission = ? AND actionIndex = ? AND
        /// logEntryType = ?, bound to the entry's mission, actionIndex and logEntryType values.
        /// </summary>
        public ITask<BoolResponseData> CreateCheckExistsInvestigationLogEntry(InvestigationLogEntryData entry)
        {
            return new SQLiteExistsEntryTask<InvestigationLogEntryData>(_controller,
                                                                        WhereAnd("mission",
                                                                                 "actionIndex",
                                                                                 "logEntryType"),
                                                                        entry.mission, entry.actionIndex,
                                                                        entry.logEntryType);
        }

        public ITask<InventoryItemData> CreateLoadInventoryItemData(InventoryItemType type,
                                                                    int itemId)
        {
            // Looks up a single item by type and itemId, bound in that order.
            return new SQLiteLoadEntryTask<InventoryItemData>(_controller, WhereAnd("type", "itemId"), type, itemId);
        }

        public ITask<PlayerGameData> CreateLoadPlayerGameDataWithId(int gameId)
        {
            return new SQLiteLoadEntryTask<PlayerGameData>(_controller, WhereAnd("id"), gameId);
        }

        public ITask<IList<PlayerGameData>> CreateLoadPlayerGameDataWithReason(FinishGameReason reason)
        {
            // Returns every game record whose reason column equals the given FinishGameReason.
            return new SQLiteLoadEntryListTask<PlayerGameData>(_controller, WhereAnd("reason"), reason);
        }

        public ITask<IList<InventoryItemData>> CreateLoadInventoryItemDataList()
        {
            return new SQLiteLoadEntryListTask<InventoryItemData>(_controller);
        }

        public ITask<IList<ActiveMissionData>> CreateLoadActiveMissionDataList()
        {
            return new SQLiteLoadEntryListTask<ActiveMissionData>(_controller);
        }

        public ITask<SceneSaveEntryData> CreateLoadSceneEntryData()
        {
            // Always reads the scene row with id 0. The literal text is the same as WhereAnd("id")
            // would produce.
            return new SQLiteLoadEntryTask<SceneSaveEntryData>(_controller, "id = ?", 0);
        }

        public ITask<object> CreateSavePlayerData(PlayerData playerData)
        {
            return new SQLiteSavePlayerDataTask(_controller, playerData);
        }

        /// <summary>
        /// Goes through the key-value save task, so after a successful write the cached userParams
        /// are updated as well.
        /// </summary>
        public ITask<object> CreateSavePlayerParam(PlayerParamEntryData entryData)
        {
            return new SQLiteSaveKeyValueTask<PlayerParamEntryData>(_controller, entryData);
        }

        public ITask<object> CreateSavePlayerParams(
            IList<PlayerParamEntryData> entries)
        {
            return new SQLiteSaveKeyValueTask<PlayerParamEntryData>(_controller, entries);
        }

        public ITask<object> CreateSaveInvestigationData(CurrentInvestigationData investigationData)
        {
            // The investigation record is saved as its InvestigationEntryData key-value rows
            // rather than as one row.
            return new SQLiteSaveSaveRecordTask<CurrentInvestigationData, InvestigationEntryData>(_controller,
                                                                                                  investigationData);
        }

        public ITask<object> CreateSaveInvestigationEntries(
            IList<InvestigationEntryData> entries)
        {
            // These entries are written without the cache merge, which applies only to player
            // parameters.
            return new SQLiteSaveKeyValueTask<InvestigationEntryData>(_controller, entries);
        }

        public ITask<object> CreateSaveSettingsEntry(
            SettingsEntryData entryData)
        {
            return new SQLiteSaveKeyValueTask<SettingsEntryData>(_controller, entryData);
        }

        public ITask<object> CreateSaveSettingsEntries(
            IList<SettingsEntryData> entries)
        {
            return new SQLiteSaveKeyValueTask<SettingsEntryData>(_controller, entries);
        }

        public ITask<object> CreateInsertStartGameEntryTask(PlayerGameData gameData)
        {
            // Uses the create-entry task rather than the insert-or-replace save task used by
            // CreateSavePlayerGameData.
            return new SQLiteCreateEntryListTask<PlayerGameData>(_controller, gameData);
        }

        public ITask<object> CreateSavePlayerGameData(PlayerGameData entry)
        {
            // The same save task handles one entry or a list. The single-entry form wraps the
            // entry in a one-element array.
            return new SQLiteSaveEntryTask<PlayerGameData>(_controller, entry);
        }

        public ITask<object> CreateSaveListPlayerGameData(IList<PlayerGameData> listEntry)
        {
            return new SQLiteSaveEntryTask<PlayerGameData>(_controller, listEntry);
        }

        public ITask<object> CreateSaveInventoryItemData(InventoryItemData entry)
        {
            return new SQLiteSaveEntryTask<InventoryItemData>(_controller, entry);
        }

        public ITask<object> CreateSaveActiveMission(ActiveMissionData entry)
        {
            return new SQLiteSaveEntryTask<ActiveMissionData>(_controller, entry);
        }

        public ITask<object> CreateRemoveActiveMission(ActiveMissionData entry)
        {
            // Deletes by the num column only, so every row that shares this num is removed, not
            // just the given object.
            return new SQLiteRemoveTask<ActiveMissionData>(_controller, "num = ?", entry.num);
        }

        public ITask<object> CreateRemoveActiveMissions()
        {
            // There is no WHERE text, so every active mission row is deleted.
            return new SQLiteRemoveTask<ActiveMissionData>(_controller);
        }

        public ITask<object> CreateRemoveInvestigationLog()
        {
            // Clears the whole investigation log table.
            return new SQLiteRemoveTask<InvestigationLogEntryData>(_controller);
        }

        public ITask<object> CreateRemoveInvestigationLogEntry(InvestigationLogEntryData entry)
        {
            // Uses the same three-column key as CreateCheckExistsInvestigationLogEntry, so a check
            // and a removal built from the same entry address the same rows.
            return new SQLiteRemoveTask<InvestigationLogEntryData>(_controller,
                                                                   WhereAnd("mission", "actionIndex", "logEntryType"),
                                                                   entry.mission, entry.actionIndex, entry.logEntryType);
        }

        public ITask<object> CreateSaveSceneEntryData(SceneSaveEntryData entry)
        {
            return new SQLiteSaveEntryTask<SceneSaveEntryData>(_controller, entry);
        }

        public ITask<object> CreateSaveInvestigationLogData(
            InvestigationLogEntryData entryData)
        {
            // This is the only task here that receives both this factory and the common task
            // factory.
            return new SQLiteSaveInvestigationLogEntryTask(_controller, this, _commonTaskFactory, entryData);
        }

        public ITask<object> CreateInsertInvestigationLogData(
            InvestigationLogEntryData entryData)
        {
            return new SQLiteCreateEntryListTask<InvestigationLogEntryData>(_controller, entryData);
        }

        public ITask<object> CreateSaveCompleteTutorial(
            TutorialCompleteData entry)
        {
            return new SQLiteSaveEntryTask<TutorialCompleteData>(_controller, entry);
        }

        public ITask<IList<TutorialCompleteData>> CreateLoadCompleteTutorialDataList()
        {
            // Reads every row of the tutorial completion table, with no filter.
            return new SQLiteLoadEntryListTask<TutorialCompleteData>(_controller);
        }
        #endregion

        protected override void DoManagedDispose()
        {
            _controller = null;
            _commonTaskFactory = null;
        }

        /// <summary>
        /// Joins field names into an AND chain of equality tests: ("type", "itemId") gives type = ?
        /// AND itemId = ?. Field names are inserted as given, and the caller's arguments must
        /// follow the same order.
        /// </summary>
        private string WhereAnd(params string[] fields)
        {
            return string.Join(" = ? AND ", fields) + " = ?";
        }
    }
}
