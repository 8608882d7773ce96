/*
 * Logs gameplay errors according to their kind, then reports completion to an optional callback. A
 * task error with domain code 2 is logged as a warning, and an interrupted task is not logged at
 * all. Any other error is logged as an error unless the caller turns that off. A null error only
 * produces a warning, and the callback is not invoked.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using System.Runtime.CompilerServices;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Стандартный обработчик ошибок в геймплее.
	/// </summary>
	public class GameplayErrorHandler : Disposable, IGameplayErrorHandler
	{
		private readonly string _callerTypeName = nameof(GameplayErrorHandler);

		/// <summary>
		/// Обработать ошибку.
		/// </summary>
		public void HandleError(IError error, DidComplete onComplete = null, bool isLogErrorIfNotCanceled = true)
		{
			if (error != null)
			{
				if (error.Is(TaskErrorCode.domain, 2))
				{
					//Случай, когда произошёл переход на другое состояние после запуска задачи
					LogWarn("Default error handler received an canceled error: " + error + ". Skipped.", nameof(HandleError));
				}
				else if (!error.IsTaskInterrupted())
				{
					if (isLogErrorIfNotCanceled)
					{
						LogError("Default gameplay error handler received an error: " + error, nameof(HandleError));
					}
				}

				if (onComplete != null)
				{
					// The callback always receives a Result built from null, whichever branch was
					// taken above.
					onComplete(new Result(null));
				}
			}
			else
			{
				LogWarn("Attempt to handle error: null", nameof(HandleError));
			}
		}

		protected override void DoManagedDispose()
		{
		}

		/// <summary>
		/// When no caller is given, CallerMemberName fills in the calling member's name, though
		/// HandleError passes its name explicitly.
		/// </summary>
		private void LogWarn(string message, [CallerMemberName] string caller = null)
		{
			LogUtil.Warn(message, _callerTypeName, caller);
		}

		private void LogError(string message, [CallerMemberName] string caller = null)
		{
			LogUtil.Error(message, _callerTypeName, caller);
		}
	}
}
