/*
 * Saves a player's app rating under the "appRate" player parameter: Setup stores the rate and
 * calls SetupComplete, then DoExecuteMethod passes the stored value to SavePlayerParamAndComplete.
 */
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class SQLiteAppRateTask : SQLiteServiceMethodTask<IData>
    {
        int _rate;

        public SQLiteAppRateTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller, tableTaskFactory)
        {
        }

        public void Setup(int rate)
        {
            _rate = rate;

            // The rate is assigned before setup is signalled as complete.
            SetupComplete();
        }

        protected override void DoAddLoad()
        {
        }

        protected override void DoExecuteMethod()
        {
            SavePlayerParamAndComplete("appRate", _rate);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            // Puts the rate back to its default of 0.
            _rate = 0;
        }
    }
}
