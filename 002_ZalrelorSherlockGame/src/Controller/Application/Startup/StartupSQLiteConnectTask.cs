/*
 * Startup task that opens the SQLite connection through the SQLite controller and succeeds or
 * fails according to the reported result. It logs under the SQLite section but reports errors in
 * the application domain. There is nothing to interrupt, and a result that arrives after the
 * working phase is ignored.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup {
  public class StartupSQLiteConnectTask : TaskBase {
    private ISQLiteController _sqLiteController;

    public StartupSQLiteConnectTask(
        [NotNull] ISQLiteController sqLiteController) {
      if (sqLiteController == null) {
        throw new ArgumentNullException(nameof(sqLiteController));
      }
      
      _sqLiteController = sqLiteController;
    }

    protected override string errorDomain => ApplicationErrorCode.domain;
    protected override LogSection defaultLogSection => LogSection.SQLite;

    protected override void DoExecute() {
      _sqLiteController.Connect(OnConnected);
    }

    protected override void DoManagedDispose() {
      _sqLiteController = null;
    }

    protected override void DoInterrupt() {
    }
    
    private void OnConnected(IResult resultConnect) {
      if (isWorkingPhase) {
        if (resultConnect.error == null) {
          Succeed();
        } else {
          // The connect error is kept as the parent, under the general startup error message.
          FailWith(ApplicationErrorCode.STARTUP_CONNECT_FAILED, "Startup connect failed.", Localization.Generated.Lang.applicationErrorStart, resultConnect.error);
        }
      }
    }
  }
}
