/*
 * Callback-based user authorization: Auth takes a required completion callback that receives the
 * auth response data.
 */
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Auth
{
  /// <summary>
  /// Сервис для осуществления авторизации пользователя.
  /// </summary>
  public interface IAuthService
  {
    void Auth([NotNull] DidComplete<AuthResponseData> onComplete);
  }
}
