/*
 * Extension methods let callers show or hide the game or main preloader through an IUIController
 * without looking up the view themselves. Each public method null-checks the controller, picks the
 * matching preloader from uiView and hands it to a private helper. The helper forwards the same
 * owner and reason to the controller's own ShowPreloader or HidePreloader. When the view is
 * absent, the helper logs a warning and returns false instead of calling the controller.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
	/// <summary>
	/// Extension методы для <see cref="IUIController"/>
	/// </summary>
	public static class UIControllerExtension
	{
		public static bool ShowGamePreloader([NotNull]
			this IUIController uiController, [NotNull] object owner, [NotNull] string reason)
		{
			if (uiController == null) throw new ArgumentNullException(nameof(uiController));

			// The null-conditional on uiView means a controller with no view yields a null
			// preloader, which the helper reports as false rather than throwing.
			return ShowPreloader(
				uiController,
				uiController.uiView?.gamePreloader,
				owner,
				reason);
		}

		public static bool HideGamePreloader([NotNull]
			this IUIController uiController, [NotNull] object owner, [NotNull] string reason, bool ignoreCount = false)
		{
			if (uiController == null) throw new ArgumentNullException(nameof(uiController));

			return HidePreloader(
				uiController,
				uiController.uiView?.gamePreloader,
				owner,
				reason,
				ignoreCount);
		}

		public static bool ShowMainPreloader([NotNull]
			this IUIController uiController, [NotNull] object owner, [NotNull] string reason)
		{
			if (uiController == null) throw new ArgumentNullException(nameof(uiController));

			return ShowPreloader(
				uiController,
				uiController.uiView?.mainPreloader,
				owner,
				reason);
		}

		public static bool HideMainPreloader([NotNull]
			this IUIController uiController, [NotNull] object owner, [NotNull] string reason, bool ignoreCount = false)
		{
			if (uiController == null) throw new ArgumentNullException(nameof(uiController));

			return HidePreloader(
				uiController,
				uiController.uiView?.mainPreloader,
				owner,
				reason,
				ignoreCount);
		}

		/// <summary>
		/// Because callerName is filled by CallerMemberName, the warning names the public method
		/// that called this helper, e.g. "ShowGamePreloader failed. Required view not found". It
		/// returns true once the call has been forwarded to the controller.
		/// </summary>
		private static bool ShowPreloader([NotNull] IUIController uiController,
			[CanBeNull] IPreloaderView preloaderView,
			[NotNull] object owner,
			[NotNull] string reason,
			[CallerMemberName] string callerName = null)
		{
			if (preloaderView != null)
			{
				uiController.ShowPreloader(preloaderView, owner, reason);
				return true;
			}

			LogUtil.Warn($"{callerName} failed. Required view not found", nameof(UIControllerExtension), nameof(ShowPreloader));

			return false;
		}
		private static bool HidePreloader([NotNull] IUIController uiController,
			[CanBeNull] IPreloaderView preloaderView,
			[NotNull] object owner,
			[NotNull] string reason,
			bool ignoreCount = false,
			[CallerMemberName] string callerName = null)
		{
			if (uiController == null) throw new ArgumentNullException(nameof(uiController));

			if (preloaderView != null)
			{
				// ignoreCount is passed through unchanged, so whatever it changes happens inside
				// the controller's HidePreloader.
				uiController.HidePreloader(preloaderView, owner, reason, ignoreCount);
				return true;
			}

			LogUtil.Warn($"{callerName} failed. Required view not found", nameof(UIControllerExtension), nameof(HidePreloader));

			return false;
		}
	}
}
