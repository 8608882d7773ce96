/*
 * Connects the player's lives model to the rest of the game: spending, adding, unlimited periods,
 * the lives window, restore notifications and purchase checkout. Setup stores every dependency and
 * registers this controller as checkout for restore-lives and unlimited-lives purchases. It must
 * run before AddLives, SpendLives or SetUnlimited, which check for completed setup. The lives
 * model arrives later through the lives property, which moves the model's event subscriptions
 * along with it. A purchase flows from the purchase controller into CreatePurchaseCheckout and
 * through the task factory into a task that calls back into AddLives or SetUnlimited.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.PushNotification;
using Zalrelor.Sherlock.Game.View.UI.Window.Lives;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
  public class LivesController
    : Controller, ILivesController,
      IPurchaseCheckout<IUnlimitedLivesProduct>,
      IPurchaseCheckout<IRestoreLivesProduct>
  {
    protected override LogSection defaultLogSection { get { return LogSection.Player; } }

    private IWindowController _windowController;
    private IAudioController _audioController;
    private ITimeController _timeController;
    private IPurchaseController _purchaseController;
    private IAnalyticsController _analyticsController;
    private IPushNotificationController _pushNotificationController;

    /// <summary>
    /// This controller owns the task factory: DoManagedDispose disposes it, while the injected
    /// controllers are only set to null.
    /// </summary>
    [DisposeMode(DisposeModeType.Required)]
    private ILivesTaskFactory _livesTaskFactory;
    private ILivesFactory _livesFactory;

    private IPlayerLives _lives;
    private IOptionsController _optionsController;

    /// <summary>
    /// The window is created by the first CreateShowWindow call, reused by later calls and disposed
    /// with this controller.
    /// </summary>
    [DisposeMode(DisposeModeType.Required)]
    private IUILivesWindow _livesWindow;

    public void Setup(
      IWindowController windowController,
      IAudioController audioController,
      IOptionsController optionsController,
      ITimeController timeController,
      IPurchaseController purchaseController,
      IAnalyticsController analyticsController,
      IPushNotificationController pushNotificationController,
      ILivesTaskFactory livesTaskFactory,
      ILivesFactory livesFactory)
    {
      this._optionsController = optionsController ?? throw new ArgumentNullException(nameof(optionsController));
      this._timeController = timeController ?? throw new ArgumentNullException(nameof(timeController));
      this._windowController = windowController ?? throw new ArgumentNullException(nameof(windowController));
      this._audioController = audioController ?? throw new ArgumentNullException(nameof(audioController));
      this._purchaseController = purchaseController ?? throw new ArgumentNullException(nameof(purchaseController));
      this._analyticsController = analyticsController ?? throw new ArgumentNullException(nameof(analyticsController));
      this._pushNotificationController = pushNotificationController ?? throw new ArgumentNullException(nameof(pushNotificationController));

      this._livesTaskFactory = livesTaskFactory ?? throw new ArgumentNullException(nameof(livesTaskFactory));
      this._livesFactory = livesFactory ?? throw new ArgumentNullException(nameof(livesFactory));

      // From here on the purchase controller can ask this instance for checkout tasks through the
      // two CreatePurchaseCheckout overloads, one per product type.
      _purchaseController.RegisterCheckout<IRestoreLivesProduct>(PurchaseItemType.RestoreLives, this);
      _purchaseController.RegisterCheckout<IUnlimitedLivesProduct>(PurchaseItemType.UnlimitedLives, this);

      SetupComplete();
    }

    /// <summary>
    /// Checkout for either product is a task from the task factory. The task changes the lives when
    /// it runs; this method does not.
    /// </summary>
    public ITask<object> CreatePurchaseCheckout(IUnlimitedLivesProduct purchaseable, string transactionUid)
    {
      return _livesTaskFactory.CreateChargeUnlimitedLivesTask(purchaseable);
    }

    public ITask<object> CreatePurchaseCheckout(IRestoreLivesProduct purchaseable, string transactionUid)
    {
      return _livesTaskFactory.CreateChargeRestoreLivesTask(purchaseable);
    }

    public IPlayerLives lives
    {
      get { return _lives; }
      // The setter unsubscribes from the previous model first so its changes no longer reach this
      // controller. Assigning the same instance again still ends with exactly one subscription,
      // and assigning null leaves none.
      set
      {
        if (_lives != null)
        {
          _lives.PropertyChanged -= OnPropertyChangedModel;
          _lives.LivesRestored -= OnRestoreLivesModel;
        }
        _lives = value;
        if (_lives != null)
        {
          _lives.PropertyChanged += OnPropertyChangedModel;
          _lives.LivesRestored += OnRestoreLivesModel;
        }
      }
    }

    public ITask<object> CreateShowWindow()
    {
      // Both the window controller and the task factory are assigned in Setup, so this guards
      // against use before Setup.
      if (_windowController == null || _livesTaskFactory == null)
      {
        throw new InvalidOperationException("LivesController hasn't been setup yet!");
      }
      else
      {
        if (_livesWindow == null)
        {
          // If the window controller has no prefab provider, null is passed as the prefab.
          _livesWindow = CreateWindowFromPrefab<IUILivesWindow>(_windowController, _windowController.prefabProvider?.lives);
        }

        // Each call builds a new show task, bound to the shared window and whichever lives model
        // is set at that moment.
        return _livesTaskFactory.CreateShowLivesWindow(_livesWindow, _lives);
      }
    }

    public void AddLives(int count, ItemAcquireContext context)
    {
      CheckIsSetupCompleted();

      // Zero is accepted and changes nothing without an analytics event. The count is not clamped
      // to livesMax, which is why ChargeRestoreLivesTask computes the exact shortfall itself.
      if (count < 0) { throw new ArgumentException("count less than zero", nameof(count)); }
      if (_lives == null) { throw new InvalidOperationException("lives is not set"); }

      if (count > 0)
      {
        _analyticsController.AcquireLives(count, context);
      }

      _lives.count += count;
    }

    public void SpendLives(int count, ItemSpendContext context)
    {
      if (count < 0) { throw new ArgumentException("count less than zero", nameof(count)); }

      CheckIsSetupCompleted();

      if (_lives == null) { throw new InvalidOperationException("lives is not set"); }

      // While unlimited lives are active, spending neither lowers the count nor starts restoring.
      if (count > 0 && !_lives.isUnlimited)
      {
        int realCount = _lives.count;
        int newCount = realCount - count;
        // The count is clamped at zero. With 1 life and a spend of 3, newCount is 0 and analytics
        // records a spend of 1.
        if (newCount < 0) { newCount = 0; }

        _lives.count = newCount;

        int spend = realCount - newCount;
        if (spend > 0)
        {
          _analyticsController.SpentLives(spend, context);
        }

        // Restoring starts after any non-zero spend request, even when the count was already zero.
        // A restore that is already running is not restarted.
        if (!_lives.isRestoring)
        {
          _lives.StartRestore();
        }
      }
    }

    public void SetUnlimited(DateTime until, ItemAcquireContext context)
    {
      CheckIsSetupCompleted();

      if (_lives == null) { throw new InvalidOperationException("lives is not set"); }

      var now = _timeController.timeManager.currentTime;
      // An end time equal to now is allowed and reports zero seconds.
      if (now > until)
      {
        throw new ArgumentException(
          $"Until time ({until.GetStringRepresentation()}) less than current ({now.GetStringRepresentation()})",
          nameof(until));
      }

      var diff = until - now;
      // The cast truncates toward zero, so 90.7 seconds is reported to analytics as 90.
      var seconds = (int)diff.TotalSeconds;

      _analyticsController.AcquireUnlimitedLives(seconds, context);
      _lives.SetUnlimitedTime(until);
    }

    protected override void DoManagedDispose()
    {
      this._analyticsController = null;
      this._windowController = null;
      this._audioController = null;
      this._pushNotificationController = null;

      _livesTaskFactory?.Dispose();
      _livesTaskFactory = null;

      _livesFactory?.Dispose();
      _livesFactory = null;

      this._timeController = null;
      this._purchaseController = null;
      this._optionsController = null;

      _livesWindow?.Dispose();
      _livesWindow = null;

      // The handlers are detached so the model no longer calls into a disposed controller.
      if (_lives != null)
      {
        _lives.PropertyChanged -= OnPropertyChangedModel;
        _lives.LivesRestored -= OnRestoreLivesModel;
      }
      _lives = null;
    }

    private void OnPropertyChangedModel(object sender, PropertyChangedEventArgs e)
    {
      // The handler reacts only to changes in restoring state or count, and then reschedules or
      // cancels the notification to match.
      if (e.Has(nameof(IPlayerLives.isRestoring), nameof(IPlayerLives.count)) && _lives != null)
      {
        var id = PushNotificationId.GetRestoreLives();
        if (_lives.isRestoring && _lives.restoreTimer != null)
        {
          var options = _optionsController.options;
          // These are the lives still missing after the one the running timer is restoring.
          var count = options.livesMax - _lives.count - 1;
          // This is the number of seconds until lives are full. With livesMax 5, count 2, 120 s
          // left on the timer and 600 s per life, count is 2 and seconds is 120 + 1200 = 1320.
          var seconds = _lives.restoreTimer.valueSeconds + count * options.lifeTimeRestoreSeconds;
          _pushNotificationController.ScheduleNotificationIfEnabled(
            id,
            Lang.notifyLivesRestoredTitle,
            Lang.notifyLivesRestoredMessage,
            seconds);
        }
        else
        {
          // When lives are not restoring, or there is no timer, any pending restore notification
          // is cancelled.
          _pushNotificationController.CancelScheduledNotification(id);
        }
      }
    }

    private void OnRestoreLivesModel(object sender, int countRestored, int countBeforeRestore)
    {
      // The sound plays only when lives come back from zero, not on every restore.
      if (countBeforeRestore == 0 && countRestored > 0)
      {
        _audioController.PlaySoundEffect(SoundEffect.LiveRestored);
      }
    }
  }
}
