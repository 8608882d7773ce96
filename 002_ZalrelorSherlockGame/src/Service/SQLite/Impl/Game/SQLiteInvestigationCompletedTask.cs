/*
 * Closes out the current investigation by paying its chapter prize once. DoAddLoad registers loads
 * of the investigation record and the player. DoExecuteMethod reads their values, refuses a second
 * payout, looks up the prize list for the record's season and chapter, and queues one consume task
 * per prize. The sequence then saves the prize flag and a completion log entry, and is run through
 * ExecuteSaveChildTaskAndComplete with a response holding the prizes and the log entry. Any
 * failure found while building the sequence returns before the sequence is run.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.SQLite.Consume;
using Zalrelor.Sherlock.Game.Service.SQLite.Data.Generated;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class SQLiteInvestigationCompletedTask : SQLiteInvestigationServiceMethodTask<InvestigationCompletedResponseData> {
        private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory;
        private ICommonTaskFactory _commonTaskFactory;
        private ISQLiteConsumeTaskFactory _consumeTaskFactory;

        private LoadedData<CurrentInvestigationData> _investigationData;
        private LoadedData<PlayerData> _playerData;

        private ITimeManager _timeManager;

        /// <summary>
        /// Created in DoExecuteMethod and filled with the prizes and the log entry before it is
        /// passed to ExecuteSaveChildTaskAndComplete.
        /// </summary>
        private InvestigationCompletedResponseData _responseData;
        
        /// <exception cref="ArgumentNullException"><paramref name="timeManager"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="commonTaskFactory"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="consumeTaskFactory"/> is <c>null</c>.</exception>
        public SQLiteInvestigationCompletedTask([NotNull] ISQLiteController controller,
            [NotNull] ITimeManager timeManager, [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory, [NotNull] ISQLiteConsumeTaskFactory consumeTaskFactory)
            : base(controller, tableTaskFactory)
        {
            if (timeManager == null) {
                throw new ArgumentNullException(nameof(timeManager));
            }
            if (commonTaskFactory == null) {
                throw new ArgumentNullException(nameof(commonTaskFactory));
            }
            if (consumeTaskFactory == null) {
                throw new ArgumentNullException(nameof(consumeTaskFactory));
            }

            _timeManager = timeManager;
            _sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
            _commonTaskFactory = commonTaskFactory;
            _consumeTaskFactory = consumeTaskFactory;
        }

        public void Setup()
        {
            SetupComplete();
        }

        protected override void DoAddLoad()
        {
            // Both loads are registered here so their values can be read in DoExecuteMethod. The
            // player record is needed because coin, life and star prizes act on it.
            _investigationData = AddLoadDataTask(tableTaskFactory.CreateLoadInvestigationData(false));
            _playerData = AddLoadDataTask(_sqLiteCommonTaskFactory.CreateGetPlayer());
        }

        protected override void DoExecuteMethod()
        {
            _responseData = new InvestigationCompletedResponseData();

            var investigationData = _investigationData.value;
            var playerData = _playerData.value;

            // This flag guards against paying the prize twice: a record already marked fails with
            // code 21 and nothing is queued. Setting it here only changes the loaded object. The
            // stored value changes only through the save task added below, so a failure before the
            // sequence runs leaves storage unchanged.
            if (!investigationData.isGotPrize) {
                investigationData.isGotPrize = true;
            }
            else {
                FailWith(21,
                    "Investigation prize already is got.",
                    Controller.Localization.Generated.Lang.serviceErrorPrizeAlreadyIsGotMsg);
                return;
            }
            
            var sequence = _commonTaskFactory.CreateSequence<object>();

            // рассчитываем приз
            var prizeData = CreatePrizeData((ushort)investigationData.season, (ushort)investigationData.chapter);
            _responseData.prizes = prizeData;
            
            // Consume tasks are queued in the prize list's order. An empty list, which
            // CreatePrizeData returns when the season or chapter has no data, queues none, and the
            // completion still saves the flag and the log entry.
            foreach (var v in prizeData) {
                var t = CreateConsumeTask(v, playerData);
                if (t != null) {
                    sequence.Add(t);
                }
                else {
                    FailWith(ServiceErrorCode.cantConsumeProduct, "Consume task failedbecause consume not implemented or prize data has invalid type.",
                        Controller.Localization.Generated.Lang.serviceErrorCantConsumeProductMsg);
                    return;
                }
            }

            // Only the isGotPrize entry is written, not the whole investigation record. It comes
            // after the consume tasks in the sequence.
            sequence.Add(tableTaskFactory.CreateSaveInvestigationEntries(
                new InvestigationEntryData[] {investigationData.GetKeyValue("isGotPrize")}));
            
            // The entry is dated with the time manager's current time. The same object is saved in
            // the sequence and returned in the response.
            var logEntryData = new InvestigationLogEntryData {
                logEntryType = InvestigationLogEntryType.InvestigationCompleted,
                entryDate = _timeManager.currentTime,
            };

            _responseData.logEntry = logEntryData;
            sequence.Add(
                tableTaskFactory.CreateSaveInvestigationLogData(logEntryData));

            ExecuteSaveChildTaskAndComplete(sequence,
                "Save investigation isGotPrize failed.",
                _responseData);
        }

        [CanBeNull]
        private ITask<object> CreateConsumeTask(PrizeData prizeData, PlayerData playerData)
        {
            ITask<object> task = null;
            switch (prizeData.type) {
                case PrizeType.Booster:
                    task = _consumeTaskFactory.CreateBooster((BoosterType)prizeData.itemId, prizeData.count);
                    break;
                case PrizeType.Coins:
                    task = _consumeTaskFactory.CreateCoins(playerData, prizeData.count);
                    break;
                case PrizeType.Lives:
                    task = _consumeTaskFactory.CreateRestoreLives(playerData);
                    break;
                case PrizeType.Stars:
                    task = _consumeTaskFactory.CreateStars(playerData, prizeData.count);
                    break;
            }

            return task;
        }

        protected override void DoInterrupt()
        {
            
        }

        protected override void DoManagedDispose()
        {
            _timeManager = null;
            _investigationData = null;
            _commonTaskFactory = null;
            _consumeTaskFactory = null;
            _sqLiteCommonTaskFactory = null;
            _playerData = null;
            _responseData = null;
        }
        
        [NotNull]
        private PrizeData[] CreatePrizeData(ushort season, ushort chapter)
        {
            const string mes = "Prizes for ";
            var investigationCompleted = SQLitePrizesGeneratedData.investigationCompleted;
            
            if (investigationCompleted.Length < season || season < 1) {
                 ULog.Error(mes + $"season <{season}> is not defined.");
            }
            else {
                var seasons = investigationCompleted[season - 1];
                if (seasons == null || seasons.Length < chapter + 1) {
                    ULog.Error(mes + $"chapter <{chapter}> in season <{season}> is not defined.");
                }
                else {
                    var data = seasons[chapter];
                    if (data == null) {
                        ULog.Error(mes + $"chapter <{chapter}> in season <{season}> is null.");
                    }
                    else {
                        return data;
                    }
                }
            }

            return Array.Empty<PrizeData>();
        }
        
    }
}
