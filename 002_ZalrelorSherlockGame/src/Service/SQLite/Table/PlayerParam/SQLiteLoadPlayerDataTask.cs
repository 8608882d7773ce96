/*
 * Loads PlayerData from PlayerParamEntryData rows; the SQLiteLoadSaveRecordTask base does all the
 * work.
 */
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table.PlayerParam
{
    public class SQLiteLoadPlayerDataTask : SQLiteLoadSaveRecordTask<PlayerData, PlayerParamEntryData>
    {
        public SQLiteLoadPlayerDataTask([NotNull] ISQLiteController controller) 
            : base(controller) {}
    }
}
