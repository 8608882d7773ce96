/*
 * Startup task that reads the generated SQLite option data and hands it to the options controller,
 * then succeeds in the same call. If the SHERLOCK_ASSETS_BASE_URL environment variable has a
 * value, it replaces the data's assets base URL first. There is nothing to interrupt.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Service.SQLite.Data.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup {
  public class StartupLoadOptionsTask : TaskBase {
    private IOptionsController _optionsController;
    
    public StartupLoadOptionsTask(
        [NotNull] IOptionsController optionsController) {
      if (optionsController == null) {
        throw new ArgumentNullException(nameof(optionsController));
      }

      _optionsController = optionsController;
    }

    protected override string errorDomain => ApplicationErrorCode.domain;
    protected override LogSection defaultLogSection => LogSection.Application;

    protected override void DoExecute() {
      var data = SQLiteOptionsGeneratedData.data;
      // The setting SHERLOCK_ASSETS_BASE_URL (an environment variable) points the remote assets
      // at another place, e.g. a folder on this machine; it must end with "/".
      var assetsBaseUrl = Environment.GetEnvironmentVariable("SHERLOCK_ASSETS_BASE_URL");
      // An unset or empty variable leaves the generated URL as it is.
      if (!string.IsNullOrEmpty(assetsBaseUrl))
        data.assetsBaseUrl = assetsBaseUrl;
      // Options are handed over before Succeed, so tasks that run after this one see them.
      _optionsController.SetOptions(data);
      base.Succeed();
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
      _optionsController = null;
    }
  }
}
