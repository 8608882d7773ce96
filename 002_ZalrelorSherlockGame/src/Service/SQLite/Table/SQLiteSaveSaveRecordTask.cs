/*
 * Flattens a save record into its TKeyValue rows with GetKeyValueRecords and writes them all in
 * one insert-or-replace call on the async connection. The task then completes with Succeed or
 * reports through SaveDataFailed. The record is held from construction until DoExecute and is
 * released on dispose.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data.SaveRecord;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    public class SQLiteSaveSaveRecordTask<TSaveRecord, TKeyValue> : SQLiteServiceTask<object>
        where TSaveRecord : SaveRecordData<TKeyValue>, new()
        where TKeyValue : Model.Data.KeyValueData, new()
    {
        #region Fields

        /// <summary>
        /// Protected, so subclasses can read the record being saved. It is null after dispose.
        /// </summary>
        protected TSaveRecord _record;

        #endregion

        #region Ctor

        public SQLiteSaveSaveRecordTask([NotNull] ISQLiteController controller, [NotNull] TSaveRecord record) : base(controller)
        {
            if (record == null)
                throw new ArgumentNullException(nameof(record));
            _record = record;
        }

        #endregion

        #region IService

        protected override void DoExecute()
        {
            Trace("Save " + _record);
            SaveRecord(GetConnection(), _record);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _record = default;
        }

        #endregion

        #region Private

        private async void SaveRecord(ISQLiteAsyncConnection connection, TSaveRecord data)
        {
            // This call sits before the try block, so an exception while building the rows is not
            // passed to SaveDataFailed. Only the database write is.
            TKeyValue[] keyValues = data.GetKeyValueRecords();

            try
            {
                await connection.InsertOrReplaceAllAsync(keyValues);
            }
            catch (Exception e)
            {
                SaveDataFailed(e, "Can't save player data", null);
                return;
            }

            if (!isWorkingPhase)
                return;

            Succeed();
        }

        #endregion
    }
}
