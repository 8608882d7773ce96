/*
 * Console commands driving the Facebook SDK. Init, login and logout run as tasks built by the
 * resolved Facebook controller, and the friends query calls the Graph API directly after checking
 * that a user is logged in.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Facebook;
using Zalrelor.Sherlock.Console;
using Facebook.Unity;
using SickDev.CommandSystem;

namespace Zalrelor.Sherlock.Console.Command
{
	public class FacebookCommand : ConsoleCommand
	{
		/// <summary>
		/// Resolved anew on every access; Require throws if no controller is registered, and each
		/// command's try block catches and logs that.
		/// </summary>
		[NotNull]
		private static IFacebookController fb => Require<IFacebookController>();

		/// <summary>
		/// Инициализация ФБ
		/// </summary>
		[Command]
		public static void FbInit()
		{
			try
			{
				Execute(fb.CreateInit());
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		/// <summary>
		/// Запрос разрешения на доступ к учетной записи пользователя
		/// </summary>
		[Command]
		public static void FbLogIn()
		{
			try
			{
				Execute(fb.CreateLogIn());
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		/// <summary>
		/// Запрос на отзыв разрешения у приложения на доступ к учетной записи пользователей.
		/// </summary>
		[Command]
		public static void FbLogOut()
		{
			try
			{
				Execute(fb.CreateLogOut());
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		/// <summary>
		/// Получение друзей игрока
		/// </summary>
		[Command]
		public static void FbGetFriends()
		{
			try
			{
				RequireLogin();
				// Requests the email and at most 20 friends with first name and id; when the
				// response arrives, the raw result is only logged, not parsed.
				FB.API("/me?fields=email,friends.limit(20).fields(first_name,id)", HttpMethod.GET,
					delegate (IGraphResult r)
					{
						if (r.Error == null)
						{
							LogInfo("Get friends result: " + r.RawResult);
						}
						else
						{
							OnGraphResultError(r, "Get friends error");
						}
					});
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		private static void RequireLogin()
		{
			// Throws when the controller has no info or no user id, and FbGetFriends catches it
			// before any request is sent.
			if (fb.info?.userUid == null)
				throw new Exception("Require FB Login first");
		}
		
		private static void OnGraphResultError(IGraphResult graphResult,
			string message = null)
		{
			LogError((message ?? "Graph API Error") + ": " + graphResult.Error);
		}
	}
}
