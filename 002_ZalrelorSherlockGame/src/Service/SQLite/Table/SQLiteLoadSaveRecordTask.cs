using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Data.SaveRecord;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    /// <summary>
    /// Loads a record from its key/value rows. A table with no rows gives a record with its
    /// default values.
    /// </summary>
    public class SQLiteLoadSaveRecordTask<TSaveRecord, TKeyValue> : SQLiteLoadTask<TKeyValue, TSaveRecord>
        where TSaveRecord : SaveRecordData<TKeyValue>, new()
        where TKeyValue : KeyValueData, new()
    {
        public SQLiteLoadSaveRecordTask([NotNull] ISQLiteController controller) : base(controller)
        {
        }

        protected override void LoadSucceed(IList<TKeyValue> loaded)
        {
            var record = new TSaveRecord();
            record.RestoreDataByKeyValueRecords(loaded);
            LoadCompleted(record);
        }

        /// <summary>
        /// Completes the task with the record; a subclass may load more before it completes.
        /// </summary>
        protected virtual void LoadCompleted([NotNull] TSaveRecord record)
        {
            Succeed(record);
        }
    }
}
