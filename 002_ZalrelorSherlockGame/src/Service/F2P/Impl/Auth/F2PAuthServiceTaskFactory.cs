/*
 * Supplies the auth service with a local auth task that needs no input. Each CreateAuth call
 * returns a new F2PAuthTask, and disposal has nothing to release.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.Sherlock.Game.Service.EndPoint.Auth;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl.Auth
{
	public class F2PAuthServiceTaskFactory : Factory, IAuthServiceTaskFactory
	{
		public ITask<AuthResponseData> CreateAuth()
		{
			return new F2PAuthTask();
		}

		protected override void DoManagedDispose()
		{
		}
	}
}
