/*
 * Opens the settings panel. The panel is made active and filled from the settings controller's
 * local settings. The show animation from the animation factory then runs as a child task whose
 * completion completes this task. The panel and the animation factory are held by
 * SettingsPanelTask; only the settings controller is stored here, and it is dropped on dispose.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
    public class ShowSettingsPanelTask : SettingsPanelTask
    {
        private ISettingsController _settingsController;

        public ShowSettingsPanelTask([NotNull] ISettingsController       settingsController,
                                     [NotNull] IUIAnimationFactory       animationFactory,
                                     [NotNull] IUISettingsPanel          panel) : base(animationFactory, panel)
        {
            _settingsController = settingsController ?? throw new ArgumentNullException(nameof(settingsController));
        }

        protected override void DoExecute()
        {
            _panel.SetActive(true);

            _panel.Setup(_settingsController.localSettings);

            ExecuteChildTaskAndComplete(_animationFactory.CreateShowSettingsPanelAnimation(_panel));
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _settingsController = null;
        }
    }
}
