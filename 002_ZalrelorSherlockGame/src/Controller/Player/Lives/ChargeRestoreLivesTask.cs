/*
 * Fills the player's lives up to the configured maximum as the checkout step of a restore-lives
 * purchase. It reads the current count from the lives controller and the limit from the options
 * given at construction, then adds only the shortfall with a purchased context. The task succeeds
 * before DoExecute returns.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Popup;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.View.UI.Window.Lives;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Model.Options;
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
  public class ChargeRestoreLivesTask : TaskBase
  {
    private ILivesController _livesController;
    private IOptions _options;

    public ChargeRestoreLivesTask(
    [NotNull] ILivesController livesController,
    [NotNull] IRestoreLivesProduct product,
    [NotNull] IOptions options)
    {
      if (livesController == null) { throw new ArgumentNullException(nameof(livesController)); }
      if (product == null) { throw new ArgumentNullException(nameof(product)); }
      if (options == null) { throw new ArgumentNullException(nameof(options)); }

      this._livesController = livesController;
      this._options = options;
    }

    protected override string errorDomain { get { return PlayerLivesErrorCode.domain; } }
    protected override LogSection defaultLogSection { get { return LogSection.Player; } }

    protected override void DoManagedDispose()
    {
      this._livesController = null;
      this._options = null;
    }

    protected override void DoExecute()
    {
      int count = _livesController.lives.count;
      // This is the shortfall to the cap. For example, livesMax 5 and count 2 give 3, and a count
      // at or above the cap gives zero or less.
      int countToCharge = _options.livesMax - count;
      
      // When lives are already full nothing is added, but the task still succeeds, so the purchase
      // completes either way.
      if (countToCharge > 0)
      {
        _livesController.AddLives(countToCharge, Model.Player.Item.ItemAcquireContext.Purchased);
      }

      this.Succeed();
    }

    protected override void DoInterrupt()
    {
    }
  }
}
