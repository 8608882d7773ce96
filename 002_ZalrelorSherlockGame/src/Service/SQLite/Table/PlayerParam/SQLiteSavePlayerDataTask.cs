/*
 * Saves a PlayerData record through the generic save-record base task, then refreshes the cached
 * user params from that record.
 */
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table.PlayerParam
{
    public class SQLiteSavePlayerDataTask : SQLiteSaveSaveRecordTask<PlayerData, PlayerParamEntryData>
    {
        public SQLiteSavePlayerDataTask(
            [NotNull] ISQLiteController controller,
            [NotNull] PlayerData record)
            : base(controller, record) {}
        
        protected override void OnComplete()
        {
            // Base completion runs first, and the cache is updated only when the result carries no
            // error.
            base.OnComplete();
            if (result.error == null)
            {
                GetCache().userParams = _record.GetKeyValueRecords();
            }
        }
    }
}
