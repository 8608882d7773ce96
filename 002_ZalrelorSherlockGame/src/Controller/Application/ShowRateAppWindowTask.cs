/*
 * Shows the rate-app window, records the rating the player picks and binds the window's OK button
 * to close it. The factory resolves the task and calls Setup with the window, and window setup
 * then subscribes to the rating event. On the first rating the task logs it to analytics, stores
 * it on the player, stops listening for further ratings and binds the OK button. For the maximum
 * rating, OK also requests a store review before closing.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.RateApp;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
    public class ShowRateAppWindowTask : ShowWindowTask<IUIRateAppWindow>
    {
        [NotNull]
        private readonly ISettingsController _settingsController;
        [NotNull]
        private readonly IPlayerController _playerController;

        public ShowRateAppWindowTask(
            [NotNull] IWindowController windowController,
            [NotNull] IAudioController audioController,
            [NotNull] ISettingsController settingsController,
            [NotNull] IPlayerController playerController,
            [NotNull] IUIAnimationFactory uiAnimationFactory)
            : base(windowController, audioController, uiAnimationFactory)
        {
            _settingsController = settingsController ?? throw new ArgumentNullException(nameof(settingsController));
            _playerController = playerController ?? throw new ArgumentNullException(nameof(playerController));
        }

        public void Setup([NotNull] IUIRateAppWindow window)
        {
            SetupComplete(window);
        }

        protected override string errorDomain => ApplicationErrorCode.domain;

        protected override Diagnostic.Logging.LogSection defaultLogSection => Diagnostic.Logging.LogSection.Application;

        protected override ITask<object> CreatePrepareTask()
        {
            return null;
        }

        protected override void DoSetupWindow()
        {
            var window = _window;
            // Unsubscribing first keeps the handler from being attached twice if setup runs more
            // than once on the same window.
            window.rateEvent -= OnRate;
            window.rateEvent += OnRate;
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // Removes the handler again in case the task completes before any rating arrives.
            _window.rateEvent -= OnRate;
        }

        protected override void DoManagedDispose()
        {
        }

        private void OnRate(int rate)
        {
            SAnalytics.engagement.RateApp(rate);
            _playerController.AppRate(rate);

            var window = _window;

            // Only the first rating counts: after it the handler is detached, so later rating
            // clicks change nothing.
            window.rateEvent -= OnRate;

            if (rate == ApplicationSettings.MAX_RATE)
            {
                // Открываем страницу с обзором если рейтинг 5
                AddTrigger(window.okButton, OnExcellentButtonClicked);
            }
            else
            {
                // Any rating below MAX_RATE only closes the window from OK.
                AddTrigger(window.okButton, OnOkButtonClicked);
            }
        }

        private void OnExcellentButtonClicked(ITrigger trigger)
        {
            _settingsController.RequestStoreReview();
            Close();
        }

        private void OnOkButtonClicked(ITrigger trigger)
        {
            Close();
        }
    }
}
