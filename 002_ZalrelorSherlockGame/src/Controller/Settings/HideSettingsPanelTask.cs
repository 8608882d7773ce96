/*
 * Hides the settings panel by running a hide animation as a child task, then clearing the panel,
 * deactivating it and succeeding. Animation errors are only logged, so the task still succeeds.
 */
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
    public class HideSettingsPanelTask : SettingsPanelTask
    {
        public HideSettingsPanelTask([NotNull] IUIAnimationFactory animationFactory,
                                     [NotNull] IUISettingsPanel panel)
            : base(animationFactory, panel) { }

        protected override void DoExecute()
        {
            ExecuteChildTask<object>(_animationFactory.CreateHideSettingsPanelAnimation(_panel),
                OnAnimationComplete);
        }

        private void OnAnimationComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (taskResult.error != null)
                ULog.Error(taskResult.error.description);

            // Runs even after an animation error, so the panel ends cleared and inactive either
            // way.
            _panel.Setup(null);
            _panel.SetActive(false);

            Succeed();
        }

        protected override void DoInterrupt()
        {

        }
    }
}
