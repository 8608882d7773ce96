/*
 * During a restore, gives embedded scripts the current location uid, which may be null, a location
 * setup task and a forced dispose.
 */
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public interface IEmbeddedScriptRestoreLocationApi : IEmbeddedScriptApi
    {
        [CanBeNull]
        string GetCurrentLocationUid();

        // Сетаппит в течение встроенного скрипта.
        [NotNull]
        ITask<object> CreateSetupLocationTask();

        void ForceDispose();
    }
}
