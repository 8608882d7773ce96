/*
 * Stores a scene snapshot. Setup takes a non-empty string. DoExecuteMethod wraps it, as UTF-8
 * bytes, together with the time manager's current time, in a scene entry. That entry goes to
 * ExecuteSaveChildTaskAndComplete through a single table save task. Nothing is loaded beforehand,
 * so DoAddLoad registers no loads.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using System.Text;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game {
    public class SQLiteSaveSceneTask : SQLiteServiceMethodTask<IData>
    {
        private ITimeManager _timeManager;
        private string _data;

        public SQLiteSaveSceneTask([NotNull] ISQLiteController controller, [NotNull] ITimeManager timeManager, [NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller, tableTaskFactory) {
            _timeManager = timeManager;
        }

        public void Setup(
            [NotNull] [NotEmpty] string data)
        {
            // Null and empty strings are refused here, so an empty scene is never queued for
            // saving.
            if (string.IsNullOrEmpty(data)) {
                throw new ArgumentNullOrEmptyException(nameof(data), data);
            }
            _data = data;

            SetupComplete();
        }

        protected override void DoAddLoad()
        {
            
        }

        protected override void DoExecuteMethod()
        {
            var sceneData = new SceneSaveEntryData {
                date = _timeManager.currentTime,
                data = Encoding.UTF8.GetBytes(_data)
            };

            ExecuteSaveChildTaskAndComplete(tableTaskFactory.CreateSaveSceneEntryData(sceneData),
                "Failed save scene!");
        }

        protected override void DoInterrupt()
        {

        }

        protected override void DoManagedDispose()
        {
            _data = null;
            _timeManager = null;
        }
    }
}
