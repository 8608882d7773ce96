/*
 * Dispatches application-level analytics events: window openings, answers to the notification
 * prompt, tutorial start and completion, startup stage progress, video plays and views, errors and
 * warnings, and bundle loading with its file path and attempt count.
 */
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;

namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
	public interface IAnalyticsApplicationEventDispatcher
	{
		/// <summary>
		/// Выполняет события для открытия окна.
		/// </summary>
		void WindowOpen(SherlockWindow window);
		void NotificationEnableAnswer(bool yes);
		void TutorialStart(string tutorialId);
		void TutorialComplete(string tutorialId);
		void StartStagePass(ApplicationStartStage stage);
		void VideoPlay(string name);
		void VideoViewed(string name);
		/// <summary>
		/// The fatal flag separates fatal errors from non-fatal ones.
		/// </summary>
		void ErrorOccur(bool fatal);
		void WarningOccur();
		/// <summary>
		/// Осуществляет событие загрузки бандлов.
		/// </summary>
		void BundlesLoaded(string filePath, int attempts);
	}
}
