/*
 * Factory whose single method returns a non-null task yielding auth response data.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Auth
{
  public interface IAuthServiceTaskFactory : IFactory
  {
    [NotNull]
    ITask<AuthResponseData> CreateAuth();
  }
}
