/*
 * Collapses the settings panel. It plays the settings button's close clip, then fades the panel
 * out while the background shrinks in height and pulses in scale, and it makes the buttons
 * disappear one at a time. The two DOTween sequences are wrapped as animation tasks and run in a
 * parallel group together with a task sequence of short delays whose callbacks start each button's
 * clip. Setup must be called before execution, because DoExecute and the callbacks use _panel
 * without a null check. OnComplete restores the panel's alpha and the background size so the panel
 * can be shown again.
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
    public class HideSettingsPanelAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation

    {
        [CanBeNull] private IUISettingsPanel _panel;
        [CanBeNull] private IUIAnimationFactory _animationFactory;
        [CanBeNull] private IAnimationTaskFactory _animationTaskFactory;
        [CanBeNull] private ICommonTaskFactory _commonTaskFactory;
        /// <summary>
        /// Written in DoExecute and read back in OnComplete to restore the background to its full
        /// size once the collapse is over.
        /// </summary>
        private Vector3 _origSize;

        public HideSettingsPanelAnimation([NotNull] IUIAnimationFactory animationFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory, [NotNull] IAnimationTaskFactory animationTaskFactory)
        {
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
            _commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
            _animationTaskFactory =
                animationTaskFactory ?? throw new ArgumentNullException(nameof(animationTaskFactory));
        }

        /// <summary>
        /// Must run before the animation executes, since DoExecute reads _panel.animationComponents
        /// directly.
        /// </summary>
        public void Setup([NotNull] IUISettingsPanel settingsPanel)
        {
            _panel = settingsPanel ?? throw new ArgumentNullException(nameof(settingsPanel));
        }

        protected override void DoExecute()
        {
            var animationComponents = _panel.animationComponents;
            // Without animation components nothing is played and no child task is started.
            if (animationComponents != null)
            {
                animationComponents.settingsButtonAnimated.Play("SettingsButtonClose");
                
                var panel = animationComponents.panel;
                var bg = animationComponents.background;
                // The collapse keeps the width at 139 and cuts the height from 576 to 150.
                _origSize = new Vector3(139.00f, 576.00f);
                var sizeToAnimate = new Vector3(_origSize.x, 150.00f, _origSize.z);
                var scaleTo = Vector3.one * 1.1f;
                var duration = 0.17f;
                var soundButtonDelay = 0.06f;

                // Fixes the start values so the fade always runs from fully opaque and the pulse
                // from unit scale, whatever an earlier animation left behind.
                panel.alpha = 1.00f;
                bg.scale = Vector3.one;

                var parallels = _commonTaskFactory.CreateParallels();

                var sequenceAlpha = DOTween.Sequence();
                var sequenceShrink = DOTween.Sequence();
                var sequenceButtons = _commonTaskFactory.Sequence();

                // Both tween sequences wait 0.17 s first, so the fade and the pulse begin at 0.17
                // s after start.
                sequenceAlpha.AppendInterval(duration);
                sequenceShrink.AppendInterval(duration);

                // Fade and resize are joined, so both start at 0.17 s: alpha reaches 0 at 0.34 s,
                // and the size, taking 0.17 × 1.2 = 0.204 s, finishes at about 0.374 s.
                sequenceAlpha.Append(DOTween.To(() => panel.alpha, a => panel.alpha = a, 0.00f, duration));
                sequenceAlpha.Join(DOTween.To(() => bg.size, s => bg.size = s, sizeToAnimate, duration * 1.2f));

                // Pulse out to 1.1 over 0.085 s, then back to 1 over 0.085 s, ending at 0.34 s.
                sequenceShrink.Append(DOTween.To(() => bg.scale, s => bg.scale = s, scaleTo, duration / 2));
                sequenceShrink.Append(DOTween.To(() => bg.scale, s => bg.scale = s, Vector3.one, duration / 2));

                // The exit button starts disappearing at once; the delays below stagger the rest
                // by 0.06 s each.
                PlayButtonAnimation(_panel.animationComponents?.exitButtonAnimated);
                // Despite its name, this first delay fires the report button's callback; then come
                // sound and music, in the order they are added.
                var exitButtonDelay = _animationTaskFactory.CreateDelayTask(soundButtonDelay);
                exitButtonDelay.AddOnCompleteCallback(OnPlayReportButtonReady);
                sequenceButtons.Add(exitButtonDelay);
                
                var soundButtonDelay1 = _animationTaskFactory.CreateDelayTask(soundButtonDelay);
                soundButtonDelay1.AddOnCompleteCallback(OnPlaySoundButtonReady);
                sequenceButtons.Add(soundButtonDelay1);
                
                var musicButtonDelay = _animationTaskFactory.CreateDelayTask(soundButtonDelay);
                musicButtonDelay.AddOnCompleteCallback(OnPlayMusicButtonReady);
                sequenceButtons.Add(musicButtonDelay);
                
                // The group holds both tweens and the button sequence; the child task handed to
                // ExecuteChildTaskAndComplete covers all three.
                parallels.Add(_animationFactory.CreateTweenAnimation(sequenceAlpha));
                parallels.Add(_animationFactory.CreateTweenAnimation(sequenceShrink));
                parallels.Add(sequenceButtons);

                ExecuteChildTaskAndComplete(parallels);
            }
        }

        /// <summary>
        /// Puts alpha back to 1 and the size back to 139×576, leaving the collapsed panel invisible
        /// only through whatever hides it next.
        /// </summary>
        protected override void OnComplete()
        {
            var animationComponents = _panel.animationComponents;
            if (animationComponents != null)
            {
                var bg = animationComponents.background;
                animationComponents.panel.alpha = 1.00f;
                bg.size = _origSize;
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
        /// Nothing is stopped here; interruption is left to the base class.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Each callback checks isWorkingPhase, so a delay that finishes after the animation has
        /// left its working phase plays nothing.
        /// </summary>
        private void OnPlaySoundButtonReady(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;
            
            PlayButtonAnimation(_panel.animationComponents?.soundButtonAnimated);
        }
        
        private void OnPlayMusicButtonReady(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;
            
            PlayButtonAnimation(_panel.animationComponents?.musicButtonAnimated);
        }
        
        private void OnPlayReportButtonReady(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;
            
            PlayButtonAnimation(_panel.animationComponents?.reportButtonAnimated);
        }

        /// <summary>
        /// Tolerates a missing animated button, since the components are read with ?. in every
        /// caller.
        /// </summary>
        private void PlayButtonAnimation(IUIAnimated button)
        {
            button?.Play("ButtonDisappear");
        }
    }
}
