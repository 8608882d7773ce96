/*
 * Base for SQLite-backed tasks. It holds the SQLite controller, reports errors in the service
 * error domain and logs under the SQLite section. It gives subclasses the connection, the cached
 * data, builders for player-param save tasks, and helpers that fail at the load or write stage
 * with localized messages. When the task completes with an error, it asks the controller to dump
 * connection traces before base completion runs.
 */
using System;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Core
{
    public abstract class SQLiteServiceTask<TResultData> : TaskBase<TResultData>
        where TResultData : class
    {
        private ISQLiteController _controller;

        public SQLiteServiceTask([NotNull] ISQLiteController controller)
        {
            if (controller == null) throw new ArgumentNullException(nameof(controller));
            _controller = controller;
        }

        protected override string errorDomain
        {
            get { return ServiceErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.SQLite; }
        }

        /// <summary>
        /// On any failed result, the controller logs its connection traces, passing count: 100,
        /// before base completion runs, so the dump happens while the controller is still held.
        /// </summary>
        protected override void OnComplete()
        {
            if (this.result.error != null)
            {
                _controller.LogConnectionTraces(count: 100, reason: this.GetReason("On Task Fail"));
            }

            base.OnComplete();
        }

        protected ISQLiteAsyncConnection GetConnection()
        {
            return _controller.connection;
        }

        protected ISQLiteCachedData GetCache()
        {
            return _controller.GetCachedData();
        }

        /// <summary>
        /// The controller is cleared before base disposal, so GetConnection, GetCache and the
        /// completion trace dump all depend on the task not yet being disposed.
        /// </summary>
        protected override void WillDispose()
        {
            _controller = null;
            base.WillDispose();
        }

        /// <summary>
        /// Builds a save task for one key but does not start it. playerData.GetKeyValue turns the
        /// key into the entry that gets written.
        /// </summary>
        protected ITask<object> CreateSavePlayerParam([NotNull] ISQLiteTableTaskFactory tableTaskFactory, [NotNull] PlayerData playerData, [NotNull, NotEmpty]string key)
        {
            return tableTaskFactory.CreateSavePlayerParam(playerData.GetKeyValue(key));
        }

        protected ITask<object> CreateSavePlayerParams([NotNull] ISQLiteTableTaskFactory tableTaskFactory, [NotNull] PlayerData playerData, [NotNull, NotEmpty]params string[] keys)
        {
            // Produces one entry per key, in the order the keys are given. An empty keys array
            // yields an empty array passed to the factory.
            var len = keys.Length;
            var items = new PlayerParamEntryData[len];
            for (int i = 0; i < len; i++)
            {
                items[i] = playerData.GetKeyValue(keys[i]);
            }
            
            return tableTaskFactory.CreateSavePlayerParams(items);
        }

        protected void SavePlayerParamsAndComplete([NotNull] ISQLiteTableTaskFactory tableTaskFactory, [NotNull] PlayerData playerData, [NotNull, NotEmpty]params string[] keys)
        {
            // Runs the batch save as a child task, and a failure becomes a writeData-stage error
            // with the save-failed message. The coins and stars tasks call nothing after this, so
            // completing the task is left to this helper.
            this.ExecuteChildTaskAndComplete(CreateSavePlayerParams(tableTaskFactory, playerData, keys), childFailedErrorCode: (int)TaskStage.writeData, errorDesc: "Save player data failed", errorMessage: Lang.serviceErrorSaveDataFailedMsg);
        }

        protected void ExecuteSaveChildTaskAndComplete(ITask<object> value, string errorDesc, TResultData succeedData = null,
            ILocalizedString errorMessage = null)
        {
            // A null errorMessage falls back to the generic save-failed text. succeedData is
            // handed on as the data for a successful completion.
            ExecuteChildTaskAndComplete(value, (int)TaskStage.writeData, errorDesc,
                errorMessage ?? Lang.serviceErrorSaveDataFailedMsg, succeedData, ServiceErrorCode.domain);
        }

        protected void SaveDataFailed(Exception exception, string description, TResultData resultData = null)
        {
            // Turns a caught exception into a writeData-stage failure with the save-failed message
            // and optional result data.
            SafeFailWithException((int)TaskStage.writeData, description, Lang.serviceErrorSaveDataFailedMsg, exception, resultData: resultData);
        }

        protected void LoadDataFailed(IError parentError, string description, TResultData resultData = null)
        {
            // A load error that arrives after the working phase is dropped instead of failing a
            // task that has already stopped.
            if (!this.isWorkingPhase) return;
            FailWith((int)TaskStage.loadData, description, Lang.serviceErrorLoadDataFailedMsg, parentError, null, null, resultData);
        }
    }
}
