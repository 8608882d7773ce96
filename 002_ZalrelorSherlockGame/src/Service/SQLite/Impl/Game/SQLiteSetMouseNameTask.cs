/*
 * Stores the player's mouse name through the SQLite-backed service. Setup checks and keeps the
 * name, then DoExecuteMethod passes it to SavePlayerParamAndComplete under the key "mouseName". No
 * table data is loaded first, and interruption needs no cleanup.
 */
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class SQLiteSetMouseNameTask : SQLiteServiceMethodTask<IData>
    {
        private string _mouseName;

        public SQLiteSetMouseNameTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory): base(controller, tableTaskFactory)
        {
        }

        public void Setup([NotNull] [NotEmpty] string mouseName)
        {
            // Both null and "" are rejected before anything is stored, so SetupComplete is reached
            // only with a non-empty name.
            if (string.IsNullOrEmpty(mouseName)) { throw new ArgumentNullOrEmptyException("mouseName", mouseName); }

            _mouseName = mouseName;

            SetupComplete();
        }

        protected override void DoAddLoad()
        {
        }
        
        protected override void DoExecuteMethod()
        {
            SavePlayerParamAndComplete("mouseName", _mouseName);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _mouseName = null;
        }
    }
}
