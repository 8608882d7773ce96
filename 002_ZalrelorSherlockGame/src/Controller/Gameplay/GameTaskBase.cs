/*
 * Sets the error domain and default log section used by gameplay tasks; the non-generic form is
 * for tasks whose result is typed as object.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public abstract class GameTaskBase<TResultData> : TaskBase<TResultData> {
    protected override string errorDomain => GameErrorCode.domain;

    protected override LogSection defaultLogSection => LogSection.Gameplay;
  }

  public abstract class GameTaskBase : GameTaskBase<object> {
  }
}
