using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Social;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
	/// <summary>
	/// Reports economy changes: spending and acquiring lives, boosters, stars, coins and bonuses,
	/// each with a context.
	/// </summary>
	public interface IAnalyticsController : IController
	{
		/// <summary>
		/// Every dependency must be non-null; setup has to happen before any report method is
		/// called.
		/// </summary>
		void Setup([NotNull] IPlayerController playerController, [NotNull] IChapterContoller chapterController,
			[NotNull] IAnalyticsModelFactory modelFactory, [NotNull] IAnalyticsTaskFactory taskFactory);

		// Economy

		#region Lives

		/// <summary>
		/// Выполняет расход жизней.
		/// </summary>
		void SpentLives(int count, ItemSpendContext context);

		/// <summary>
		/// Выполняет добавление жизней.
		/// </summary>
		void AcquireLives(int count, ItemAcquireContext context);

		/// <summary>
		/// Выполняет добавление безлимитных жизней.
		/// </summary>
		void AcquireUnlimitedLives(int seconds, ItemAcquireContext context);

		#endregion // Lives

		#region Booster

		/// <summary>
		/// Выполняет расход бустеров.
		/// </summary>
		void SpentBooster(BoosterType type, int count, ItemSpendContext context);

		/// <summary>
		/// Выполняет добавление бустеров.
		/// </summary>
		void AcquireBooster(BoosterType type, int count, ItemAcquireContext context);

		#endregion // Booster

		#region Stars

		/// <summary>
		/// Выполняет расход звезд.
		/// </summary>
		void SpentStars(int count, ItemSpendContext context);

		/// <summary>
		/// Выполняет добавление звезд.
		/// </summary>
		void AcquireStars(int count, ItemAcquireContext context);

		#endregion // Stars

		#region Coins

		/// <summary>
		/// Выполняет расход монет.
		/// </summary>
		void SpentCoins(int count, ItemSpendContext context);

		/// <summary>
		/// Выполняет добавление монет.
		/// </summary>
		void AcquireCoins(int count, ItemAcquireContext context);

		#endregion // Coins

		#region Additional

		/// <summary>
		/// Выполняет добавление дополнительных ходов.
		/// </summary>
		void AcquireAdditionalMoves(int count, ItemAcquireContext context);

		/// <summary>
		/// Выполняет добавление игрового бонуса за комбо.
		/// </summary>
		/// <param name="type">Тип бонуса за комбо.</param>
		/// <param name="count">Кол-во добавляемых предметов.</param>
		void AcquireGameComboBonus(ComboType type, int count, ItemAcquireContext context);

		/// <summary>
		/// Выполняет ускорение действия.
		/// </summary>
		void AcquireMissionActionSpeedUp(ushort missionNum, ushort actionIndex, ItemAcquireContext context);

		#endregion // Additional
	}

	// Analytics event types

	internal enum CustomAnalyticsEvent
	{
		/// <summary>
		/// Custom event kinds; new values go at the end so existing numeric values do not shift.
		/// </summary>
		ShowChapterOrigin,
		ShowChapterOriginPage,
		InvestigationStart,
		InvestigationStartComplete,
		MissionActionComplete,
		MissionComplete,
		InvestigationComplete,
		NextChapter,

		ProductPurchase,

		ErrorOccur,
		WarningOccur,
		NotificationEnableAnswer,

		VideoPlay,
		VideoViewed,

		BundlesLoaded,

		/// <summary>
		/// Matches the crystal-use debug event reported with level, count and capacity.
		/// </summary>
		PoolStatCrystal,

		/// <summary>
		/// Reported once for each application start stage passed.
		/// </summary>
		StartStagePass,

		TutorialStart,
		TutorialComplete,

		RateApp,
		RateAppExternal,
	}
}
