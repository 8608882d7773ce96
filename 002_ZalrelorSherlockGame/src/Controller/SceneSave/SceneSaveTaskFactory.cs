/*
 * Builds scene-save tasks from the dependency injection container and runs each task's Setup
 * before returning it. The caller gets a task that is set up but not yet executed.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class SceneSaveTaskFactory : FactoryByDependencyInjection, ISceneSaveTaskFactory
    {
        public SceneSaveTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
        }

        public ITask<object> CreateRestoreScene(SceneSaveData data)
        {
            var task = Resolve<RestoreSceneTask>();
            // The scene view is read when the task is created, not when it runs; a null view here
            // makes the task skip restoring entities.
            task.Setup(
                data,
                Resolve<ISceneViewController>().view
            );

            return task;
        }

        public ITask<object> CreateRestoreSceneByScript(IInvestigation investigation)
        {
            var task = Resolve<RestoreSceneByScriptTask>();
            // Setup marks the task's setup as complete, which its DoExecute checks before doing
            // any work.
            task.Setup(investigation);

            return task;
        }

        public ITask<InvestigationScriptRestoreCallsData> CreateCollectScriptCallsByInvestigationProceed(IInvestigation investigation)
        {
            var task = Resolve<CollectScriptCallsByInvestigationProceedTask>();
            task.Setup(investigation);

            return task;
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
