/*
 * Startup task that reports one startup stage to analytics and then succeeds at once; the factory
 * resolves it and calls Setup with the stage before it runs, because execution fails if setup was
 * not completed.
 */
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
    public class ApplicationStartStagePassed : TaskBase
    {
        private ApplicationStartStage _stage;

        protected override string errorDomain => ApplicationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Application;

        public void Setup(ApplicationStartStage stage)
        {
            _stage = stage;
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail()) return;

            SAnalytics.app.StartStagePass(_stage);
            Succeed();
        }

        protected override void DoManagedDispose()
        {
            // Reset to None so a disposed instance carries no stage.
            _stage = ApplicationStartStage.None;
        }

        protected override void DoInterrupt()
        {
        }
    }
}
