/*
 * Opens the settings panel, and mirrors the hide animation. The settings button plays its open
 * clip, and the four panel buttons are switched off. The panel starts almost transparent with a
 * collapsed background, then grows back to full size with a scale pulse. A task sequence of delays
 * re-enables each button and plays its appear clip in turn. One DOTween sequence, wrapped as an
 * animation task, runs in a parallel group with the button sequence. Setup must be called first,
 * because _panel is used without a null check.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.Panel
{
    public class ShowSettingsPanelAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        [CanBeNull] private IUISettingsPanel _panel;
        [CanBeNull] private IUIAnimationFactory _animationFactory;
        [CanBeNull] private IAnimationTaskFactory _animationTaskFactory;
        [CanBeNull] private ICommonTaskFactory _commonTaskFactory;

        public ShowSettingsPanelAnimation([NotNull] IUIAnimationFactory animationFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory, [NotNull] IAnimationTaskFactory animationTaskFactory)
        {
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
            _commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
            _animationTaskFactory =
                animationTaskFactory ?? throw new ArgumentNullException(nameof(animationTaskFactory));
        }

        /// <summary>
        /// Must run before execution; DoExecute and every callback dereference _panel.
        /// </summary>
        public void Setup([NotNull] IUISettingsPanel settingsPanel)
        {
            _panel = settingsPanel ?? throw new ArgumentNullException(nameof(settingsPanel));
        }

        protected override void DoExecute()
        {
            var panel = _panel;
            var animationComponents = panel.animationComponents;
            // Without animation components nothing is shown, and the buttons are not hidden.
            if (animationComponents != null)
            {
                animationComponents.settingsButtonAnimated.Play("SettingsButtonOpen");
                // The buttons are hidden up front, and the delay callbacks activate them one by
                // one.
                panel.sendReportButton.SetActive(false);
                panel.exitButton.SetActive(false);
                panel.musicButton.SetActive(false);
                panel.soundButton.SetActive(false);

                var panelTransform = animationComponents.panel;
                var bg = animationComponents.background;
                var origSize = new Vector3(139.00f, 576.00f);
                var scaleTo = Vector3.one * 1.1f;
                var duration = 0.17f;
                var soundButtonDelay = 0.06f;

                // Start state: alpha 0.05 and the background collapsed to 139×150, the same size
                // the hide animation ends at.
                panelTransform.alpha = 0.05f;
                bg.scale = Vector3.one;
                bg.size = new Vector3(origSize.x, 150.00f, origSize.z);

                var parallels = _commonTaskFactory.CreateParallels();
                var buttonsSequence = _commonTaskFactory.Sequence();

                var sequenceGrow = DOTween.Sequence();
                var sequenceShrink = DOTween.Sequence();

                // sequenceAll waits 0.17 s and then runs grow and shrink together, both starting
                // at 0.17 s.
                var sequenceAll = DOTween.Sequence();

                // Alpha reaches 1 at 0.34 s; the size reaches 139×576 at about 0.374 s, because it
                // takes 0.17 × 1.2 s.
                sequenceGrow.Append(DOTween.To(() => panelTransform.alpha, a => panelTransform.alpha = a, 1.00f, duration));
                sequenceGrow.Join(DOTween.To(() => bg.size, s => bg.size = s, origSize, duration * 1.2f));

                // Scale pulse to 1.1 and back, 0.085 s each way, ending at 0.34 s.
                sequenceShrink.Append(DOTween.To(() => bg.scale, s => bg.scale = s, scaleTo, duration / 2));
                sequenceShrink.Append(DOTween.To(() => bg.scale, s => bg.scale = s, Vector3.one, duration / 2));
                
                sequenceAll.AppendInterval(duration);
                sequenceAll.Append(sequenceGrow);
                sequenceAll.Join(sequenceShrink);
                
                // The first delay is the full 0.17 s, matching the intro interval, so the music
                // button appears as the panel begins to grow; sound, report and exit follow at
                // 0.06 s steps.
                var soundButtonDelay1 = _animationTaskFactory.CreateDelayTask(duration);
                soundButtonDelay1.AddOnCompleteCallback(OnPlayMusicButtonReady);
                buttonsSequence.Add(soundButtonDelay1);
                
                var soundButtonDelay2 = _animationTaskFactory.CreateDelayTask(soundButtonDelay);
                soundButtonDelay2.AddOnCompleteCallback(OnPlaySoundButtonReady);
                buttonsSequence.Add(soundButtonDelay2);
                
                var soundButtonDelay3 = _animationTaskFactory.CreateDelayTask(soundButtonDelay);
                soundButtonDelay3.AddOnCompleteCallback(OnPlayReportButtonReady);
                buttonsSequence.Add(soundButtonDelay3);
                
                var soundButtonDelay4 = _animationTaskFactory.CreateDelayTask(soundButtonDelay);
                soundButtonDelay4.AddOnCompleteCallback(OnPlayExitButtonReady);
                buttonsSequence.Add(soundButtonDelay4);

                // The group holds the wrapped tween and the button sequence, and its child task
                // covers both.
                parallels.Add(_animationFactory.CreateTweenAnimation(sequenceAll));
                parallels.Add(buttonsSequence);

                ExecuteChildTaskAndComplete(parallels);
            }
        }

        protected override void DoManagedDispose()
        {
            _panel = null;
            _animationFactory = null;
            _animationTaskFactory = null;
            _commonTaskFactory = null;
        }

        /// <summary>
        /// Empty, so an interruption here stops no tween or delay.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Each callback checks isWorkingPhase, so a delay that ends late does not activate a
        /// button.
        /// </summary>
        private void OnPlaySoundButtonReady(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            PlayButtonAnimation(_panel.animationComponents?.soundButtonAnimated, _panel.soundButton);
        }

        private void OnPlayMusicButtonReady(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            PlayButtonAnimation(_panel.animationComponents?.musicButtonAnimated, _panel.musicButton);
        }

        private void OnPlayReportButtonReady(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            PlayButtonAnimation(_panel.animationComponents?.reportButtonAnimated, _panel.sendReportButton);
        }

        private void OnPlayExitButtonReady(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            PlayButtonAnimation(_panel.animationComponents?.exitButtonAnimated, _panel.exitButton);
        }

        /// <summary>
        /// Activates the button before playing "ButtonAppear" on it, so the clip plays on a visible
        /// object; either argument may be null independently.
        /// </summary>
        private void PlayButtonAnimation(IUIAnimated animated, Button.IUIButton button)
        {
            if (button != null)
                button.SetActive(true);

            if (animated != null)
                animated.Play("ButtonAppear");
        }
    }
}
