/*
 * Debug task keyed by an integer id. Since the switch has only a default branch, every id fails
 * with error code "unknown", number 1 and a Russian description with the id appended.
 */
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Debug.Controller.Investigation.ApplyMissionAction
{
    /// <summary>
    /// Таска для дебага.
    /// </summary>
    public class TmpActionTask : Task<object>
    {
        private int _id;
        
        public TmpActionTask(int id)
        {
            _id = id;
        }

        protected override void DoExecute()
        {
            switch (_id)
            {
                default:
                    const string code = "unknown";
                    const int id = 1;
                    const string description = "Unknown id for debug action";
                    const string descriptionRU = "Неизвестный идентификатор дебаг действия: ";

                    // The id is appended only to the Russian text, so id 7 gives that text ending
                    // in 7.
                    Fail(new Error(code, id, description, descriptionRU + _id), null);
                    break;
            }
        }

        protected override void DoManagedDispose()
        {
            // Resets the id on dispose; DoInterrupt has nothing to stop.
            _id = default;
        }

        protected override void DoInterrupt()
        {
        }
    }
}
