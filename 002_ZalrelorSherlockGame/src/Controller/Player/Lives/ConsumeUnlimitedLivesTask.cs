/*
 * Grants unlimited lives for the duration of a purchased product by computing an end time and
 * handing it to the lives controller. The end time is the time manager's current time plus the
 * product's seconds, and the task succeeds as soon as the controller accepts it.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
  public class ConsumeUnlimitedLivesTask : TaskBase
  {
    private ILivesController _livesController;
    private ITimeManager _timeManager;
    private IUnlimitedLivesProduct _product;

    public ConsumeUnlimitedLivesTask(
    [NotNull] ILivesController livesController,
    [NotNull] ITimeManager timeManager,
    [NotNull] IUnlimitedLivesProduct product)
    {
      if (livesController == null) { throw new ArgumentNullException(nameof(livesController)); }
      if (timeManager == null) { throw new ArgumentNullException(nameof(timeManager)); }
      if (product == null) { throw new ArgumentNullException(nameof(product)); }

      this._livesController = livesController;
      this._timeManager = timeManager;
      this._product = product;
    }

    protected override string errorDomain { get { return PlayerLivesErrorCode.domain; } }
    protected override LogSection defaultLogSection { get { return LogSection.Player; } }

    protected override void DoManagedDispose()
    {
      this._livesController = null;
      this._timeManager = null;
      this._product = null;
    }

    protected override void DoExecute()
    {
      var now = _timeManager.currentTime;
      var seconds = _product.timeSeconds;
      // For example, timeSeconds 3600 gives an end time one hour after now.
      // LivesController.SetUnlimited throws if the end time is before its own clock's current
      // time, so a negative duration throws out of DoExecute before Succeed is reached.
      var until = now.AddSeconds(seconds);

      _livesController.SetUnlimited(until, Model.Player.Item.ItemAcquireContext.Purchased);

      this.Succeed();
    }

    protected override void DoInterrupt()
    {
    }
  }
}
