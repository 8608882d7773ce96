/*
 * Extension checks that match an error by domain and code together, treating a null error as no
 * match.
 */
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller
{
	public static class ErrorExtension
	{
		public static bool Is([CanBeNull] this IError error, string domain, int code)
		{
			return error != null && error.domain == domain && error.code == code;
		}

		public static bool IsTaskInterrupted([CanBeNull] this IError error)
		{
			return error.Is(TaskErrorCode.domain, 1);
		}
	}
}
