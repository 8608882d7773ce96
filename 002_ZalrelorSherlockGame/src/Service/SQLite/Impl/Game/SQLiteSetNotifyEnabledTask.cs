/*
 * Saves the player's notification on/off choice under the key "notifyEnabled" and answers with a
 * BoolResponseData carrying the same flag. Setup records the flag, DoExecuteMethod writes it, and
 * nothing is loaded beforehand.
 */
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Game.Model.Response;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class SQLiteSetNotifyEnabledTask : SQLiteServiceMethodTask<BoolResponseData>
    {
        private bool _enabled;

        public SQLiteSetNotifyEnabledTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller, tableTaskFactory)
        {
        }

        /// <summary>
        /// Any bool is accepted, so there is no validation before SetupComplete.
        /// </summary>
        public void Setup(bool enabled)
        {
            _enabled = enabled;

            SetupComplete();
        }

        protected override void DoAddLoad()
        {
        }

        protected override void DoExecuteMethod()
        {
            SavePlayerParamAndComplete("notifyEnabled", _enabled, new BoolResponseData { value = _enabled });
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _enabled = false;
        }
    }
}
