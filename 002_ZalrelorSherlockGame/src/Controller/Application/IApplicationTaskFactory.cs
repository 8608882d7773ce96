using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.View.UI.Window.RateApp;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
	/// <summary>
	/// Creates startup tasks; progress for many of them is weighted by StartupTaskWeights.
	/// </summary>
	public interface IApplicationTaskFactory : IFactory
	{
		[NotNull]
		ITaskSequence<object> CreateStartupSequence();

		[NotNull] ITask<object> CreateStartupLoadAssets();

		[NotNull]
		ITask<object> CreateStartupLoadOptions();

		[NotNull] ITask<object> CreateStartupLocalizationLoader();

		/// <summary>
		/// Создает задачу инициализации ES.
		/// </summary>
		[NotNull] ITask<object> CreateStartupInitializeES();

		/// <summary>
		/// Создает задачу инициализации UI.
		/// </summary>
		[NotNull] ITask<object> CreateStartupInitializeUI();

		/// <summary>
		/// Создает задачу авторизации.
		/// </summary>
		[NotNull] ITask<object> CreateStartupAuth([NotNull] IPlayer player);

		/// <summary>
		/// Создает задачу предзагрузки ресурсов главного расследования.
		/// </summary>
		[NotNull] ITask<object> CreateStartupPreloadInvestigation();

		/// <summary>
		/// Создает задачу инициализации push-уведомлений.
		/// </summary>
		[NotNull] ITask<object> CreateStartupPushNotificationsInitialize();

		/// <summary>
		/// This one has no NotNull attribute, so callers should handle null.
		/// </summary>
		ITask<object> CreateStartupSQLiteConnect();

		/// <summary>
		/// Создает задачу подготовки интро.
		/// </summary>
		[NotNull] ITask<object> CreateStartupPrepareIntro();

		/// <summary>
		/// Also without NotNull; callers should handle null.
		/// </summary>
		ITask<object> CreateStartupClearTemporaryDirectory();

        /// <summary>
        /// Создает задачу для проведения событий инициализации для аналитики.
        /// </summary>
        ITask<object> CreateApplicationStartStagePassed(ApplicationStartStage stage);

		/// <summary>
        /// Создает задачу показа окна "Rate app".
        /// </summary>
        [NotNull]
        ITask<object> CreateShowRateApp([NotNull] IUIRateAppWindow window);
    }
}
