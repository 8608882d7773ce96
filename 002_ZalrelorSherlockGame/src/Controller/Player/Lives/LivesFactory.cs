/*
 * Stores the options controller passed at construction, rejecting null, and releases that
 * reference on managed dispose; the class body defines no creation methods.
 */
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Options;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
  public class LivesFactory : Factory, ILivesFactory
  {
    private IOptionsController _optionsController;

    public LivesFactory([NotNull] IOptionsController optionsController)
    {
      if (optionsController == null) { throw new ArgumentNullException(nameof(optionsController)); }

      this._optionsController = optionsController;
    }

    protected override void DoManagedDispose()
    {
      _optionsController = null;
    }
  }
}
