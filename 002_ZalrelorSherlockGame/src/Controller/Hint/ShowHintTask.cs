/*
 * Base task that shows a hint popup and keeps it open until the subclass calls Hide. Execution
 * first runs an optional prepare task, then loads the hint's sound effect if it has one. It then
 * shows the hint through the hint controller, fills it via DoSetupHint, plays the sound and starts
 * an optional open animation. The task does not succeed when the hint appears; it succeeds only
 * after Hide has run any close animation and removed the hint. Subclasses must call SetupComplete
 * with the hint before execution.
 */
namespace Zalrelor.Sherlock.Game.Controller.Hint
{
    using System;
    using Zalrelor.Sherlock.Game.Component.Manager;
    using Zalrelor.Sherlock.Game.Controller.Audio;
    using Zalrelor.Sherlock.Game.Controller.Diagnostic;
    using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
    using Zalrelor.Sherlock.Game.Controller.View.UI;
    using Zalrelor.Sherlock.Game.Model.Resources;
    using Zalrelor.Sherlock.Game.View.UI.Hint;
    using Zalrelor.Sherlock.Support.Attribute;
    using Zalrelor.UnityCoreLib.Core.Exception;
    using Zalrelor.UnityCoreLib.Core.Logger;
    using Zalrelor.UnityCoreLib.Core.Result;
    using Zalrelor.UnityCoreLib.Task;
    using JetBrains.Annotations;

    public abstract class ShowHintTask<THint> : TaskBase
        where THint : class, IUIHint
    {
        /// <summary>
        /// Set only through SetupComplete(THint); DoExecute fails if it is still null.
        /// </summary>
        protected THint _hint;
        private IAudioController _audioController;
        private IHintController _hintController;

        /// <summary>
        /// Assigned when the sound loads, stopped in DoHide and disposed with the task; stays null
        /// when the hint has no sound or loading fails.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IAudioPlayer _openHintSoundPlayer;

        /// <summary>
        /// Returning null skips the prepare phase and goes straight to loading the sound.
        /// </summary>
        [CanBeNull]
        protected abstract ITask<object> CreatePrepareTask();

        /// <summary>
        /// Called right after the hint is shown and before the sound and open animation, so the
        /// subclass fills a hint that is already in its layer.
        /// </summary>
        protected abstract void DoSetupHint();

        protected ShowHintTask(
            [NotNull] IHintController hintController,
            [NotNull] IAudioController audioController)
        {
            if (hintController == null)
                throw new ArgumentNullException(nameof(hintController));
            if (audioController == null)
                throw new ArgumentNullException(nameof(audioController));

            this._audioController = audioController;
            this._hintController = hintController;
        }

        protected void SetupComplete([NotNull] THint hint)
        {
            if (hint == null)
                throw new ArgumentNullException(nameof(hint));

            this._hint = hint;

            this.SetupComplete();
        }

        /// <summary>
        /// Ends the task: if there is a close animation, removal waits for it to finish; otherwise
        /// the hint is removed and the task succeeds at once.
        /// </summary>
        protected void Hide()
        {
            var closeAnimation = this.CreateCloseAnimation();
            if (closeAnimation != null)
            {
                this.ExecuteChildTask(closeAnimation, this.OnCloseAnimationComplete);
            }
            else
            {
                this.DoHide();
            }
        }

        [CanBeNull]
        protected virtual ITask<object> CreateOpenAnimation()
        {
            return null;
        }

        [CanBeNull]
        protected virtual ITask<object> CreateCloseAnimation()
        {
            return null;
        }

        protected override void DoExecute()
        {
            if (!this.CheckIsSetupCompletedOrFail())
                return;

            // Reached when the parameterless SetupComplete was used instead of the hint overload,
            // which would have thrown on null.
            if (this._hint == null)
            {
                this.FailWith(
                    HintErrorCode.domain,
                    HintErrorCode.HINT_INSTANCE_IS_NOT_SET,
                    this.GetType().Name + " hasn't set hint instance!",
                    Lang.hintErrorShowCommonMsg);

                return;
            }

            var prepareTask = this.CreatePrepareTask();
            if (prepareTask != null)
            {
                this.ExecuteChildTask<object>(prepareTask, this.OnPrepareTaskCompleted);
            }
            else
            {
                this.CreateAudioPlayer();
            }
        }

        private void ShowHint()
        {
            // Needed because this runs from asynchronous child-task callbacks, and a task that has
            // left its working phase must not show the hint.
            if (!this.isWorkingPhase)
                return;

            // A hint that is already open fails the task with HINT_IS_OPENED instead of being
            // shown twice.
            if (!this._hintController.IsHintShowed(this._hint))
            {
                this._hintController.ShowHint(this._hint);

                this.DoSetupHint();

                this._openHintSoundPlayer?.Play();

                var openAnimation = this.CreateOpenAnimation();
                if (openAnimation != null)
                {
                    // Runs with no completion callback, so the task stays running until Hide
                    // whatever the animation's outcome.
                    this.ExecuteChildTask(openAnimation);
                }

                return;
            }

            this.FailWith(
                    HintErrorCode.domain,
                    HintErrorCode.HINT_IS_OPENED,
                    "Hint has been opened already!",
                    Lang.hintErrorShowCommonMsg);
        }

        private void OnPrepareTaskCompleted(ITaskResult<ITask<object>, object> r)
        {
            // A prepare error fails the whole task with PREPARE_FAILED and passes the child error
            // along.
            if (r.error == null)
            {
                this.CreateAudioPlayer();
            }
            else
            {
                this.FailWith(
                    HintErrorCode.domain,
                    HintErrorCode.PREPARE_FAILED,
                    "Prepare phase has been failed!",
                    Lang.hintErrorPrepareFailedMsg,
                    r.error);
            }
        }

        private void CreateAudioPlayer()
        {
            // SoundEffect.None skips loading, and the hint shows with no sound.
            if (this._hint.sound != SoundEffect.None)
            {
                var asset = Asset.SoundEffect(this._hint.sound);
                var t = this._audioController.CreateAudioPlayer(asset, AudioPlayerType.Sound);

                this.ExecuteChildTask(t, this.OnCreateAudioPlayerComplete);

                return;
            }

            this.ShowHint();
        }

        private void OnCreateAudioPlayerComplete(ITaskResult<ITask<IAudioPlayer>, IAudioPlayer> res)
        {
            // Sound loading is not fatal: errors and null results are only logged, and the hint is
            // still shown without sound.
            if (this.isWorkingPhase)
            {
                if (res.error == null)
                {
                    var s = res.data;

                    if (s != null)
                        this._openHintSoundPlayer = s;
                    else
                        ULog.Error(GetType().Name + "::OnCreateAudioPlayerComplete: Completed, but result data is null");
                }
                else
                {
                    ULog.Error(this.GetType().Name + "::OnCreateAudioPlayerComplete: " + res.error.description);
                }

                this.ShowHint();
            }
        }

        private void OnCloseAnimationComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!this.isWorkingPhase)
                return;

            // A failed close animation is only logged; the hint is still hidden and the task still
            // succeeds.
            if (taskResult.error != null)
            {
                ULog.Error(this.GetType().Name + "::OnCloseAnimationComplete: " + taskResult.error.description);
            }

            this.DoHide();
        }

        private void DoHide()
        {
            this._hintController.HideHint(this._hint);
            // Stops the open sound before success so it does not play on after the hint is gone.
            this._openHintSoundPlayer?.Stop();

            base.Succeed();
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            // The task owns the sound player and disposes it here; the other references are
            // cleared so nothing stays held after disposal.
            this._openHintSoundPlayer?.Dispose();
            this._openHintSoundPlayer = null;

            this._hint = null;
            this._hintController = null;
            this._audioController = null;
        }
    }
}
