using System;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Hint;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
	/// <summary>
	/// Central UI controller: screen changes, preloaders, top and bottom location elements,
	/// shadows, the fill cover and the tasks that show screens and windows.
	/// </summary>
	public interface IUIController : IController, IUICoverSwitcher, IGoalRendererContext, IUIAnimationContext
	{
		/// <summary>
		/// Raised with the new screen when the current screen changes.
		/// </summary>
		event EventHandler<Screen> ScreenChanged;
		/// <summary>
		/// Raised when the preloader is shown or hidden.
		/// </summary>
		event EventHandler PreloaderStateChanged;

		Screen currentScreen { get; set; }

		[CanBeNull]
		IUserInterfaceView uiView { get; }

		/// <summary>
		/// True while any preloader reason is still active.
		/// </summary>
		bool isPreloaderActive { get; }

		/// <summary>
		/// Every dependency is required; call this before any other member.
		/// </summary>
		void Setup(
			[NotNull] INotebookController notebookController,
			[NotNull] IPlayerController playerController,
			[NotNull] ILivesController livesController,
			[NotNull] IWindowController windowController,
			[NotNull] ISettingsController settingsController,
			[NotNull] IGameController gameController,
			[NotNull] IInputController inputController,
			[NotNull] IBankController bankController,
			[NotNull] IAudioController audioController,
			[NotNull] IAnimationController animationController,
			[NotNull] IHintController hintController,
			[NotNull] IApplicationManager applicationManager,
			[NotNull] IUITaskFactory taskFactory,
			[NotNull] ICommonTaskFactory commonTaskFactory,
			[NotNull] ICoroutineRunner coroutineRunner, [NotNull] IUserInterfaceView userInterfaceView);

		/// <summary>
		/// Выполнить запуск (стартапа) приложения.
		/// </summary>
		void OnApplicationStarted();

		/// <summary>
		/// Выполнилась инициализация (только состояния игры, но не подготовка к запуску, напр. отображение элементового фона).
		/// Was called when application is started.
		/// </summary>
		void OnApplicationStartup();

		/// <summary>
		/// Выполнить обработку ошибки загрузки стартапа.
		/// </summary>
		void OnApplicationStartupFailed();

		/// <summary>
		/// Выполнить обработку готовности UI.
		/// </summary>
		void OnReadyUIView();

		/// <summary>
		/// Отобразить прелоадер.
		/// </summary>
		/// <param name="preloaderView">Прелоадер.</param>
		/// <param name="owner">Владелец прелоадера.</param>
		/// <param name="reason">Причина отображения прелоадера.</param>
		void ShowPreloader([NotNull] IPreloaderView preloaderView, [NotNull] object owner, [NotNull] string reason);

		/// <summary>
		/// Скрыть прелоадер.
		/// </summary>
		/// <param name="preloaderView">Прелоадер.</param>
		/// <param name="owner">Владелец прелоадера.</param>
		/// <param name="reason">Причина скрытия прелоадера.</param>
		/// <param name="ignoreCount">Скрыть прелоадер даже если одну и ту же причину добавляли несколько раз.</param>
		void HidePreloader([NotNull] IPreloaderView preloaderView, [NotNull] object owner, [NotNull] string reason, bool ignoreCount = false);

		/// <summary>
		/// Checks whether the given screen element types are currently shown.
		/// </summary>
		bool isScreenElementsShown(ScreenUIElementType types);

		/// <summary>
		/// Скрыть верхние элементы.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина скрытия верхних элементов.</param>
		void HideLocationScreenTopElements([NotNull] object owner, [NotNull] string reason);

		/// <summary>
		/// Отобразить верхние элементы.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина отображения верхних элементов.</param>
		/// <param name="ignoreCount">Отобразить верхние элементы в любом случае.</param>
		void ShowLocationScreenTopElements([NotNull] object owner, [NotNull] string reason, bool ignoreCount = false);

		/// <summary>
		/// Запретить взаимодействие с верхними элементами.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина запрета взаимодействия с верхними элементамию</param>
		void DisableLocationScreenTopElementsInteraction([NotNull] object owner, [NotNull] string reason);

		/// <summary>
		/// Разрешить взаимодействие с верхними элементами.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина разрешения взаимодействия с верхними элементам</param>
		/// <param name="ignoreCount">Разрешить взаимодействие с верхними элементами.</param>
		void EnableLocationScreenTopElementsInteraction([NotNull] object owner, [NotNull] string reason, bool ignoreCount = false);

		/// <summary>
		/// Скрыть нижние элементы.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина скрытия нижних элементов.</param>
		void HideLocationScreenBottomElements([NotNull] object owner, [NotNull] string reason);

		/// <summary>
		/// Отобразить нижние элементы.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина отображения нижних элементов.</param>
		/// <param name="ignoreCount">Отобразить нижние элементы в любом случае.</param>
		void ShowLocationScreenBottomElements([NotNull] object owner, [NotNull] string reason, bool ignoreCount = false);

		/// <summary>
		/// Скрыть элементов затемнения на локации.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина скрытия элементов затемнения на локации.</param>
		void HideLocationShadowsCover([NotNull] object owner, [NotNull] string reason);

		/// <summary>
		/// Отобразить элементы затемнения на локации.
		/// </summary>
		/// <param name="owner">Владелец этой причины.</param>
		/// <param name="reason">Причина отображения элементов затемнения на локации.</param>
		/// <param name="ignoreCount">Отобразить элементы затемнения в любом случае.</param>
		void ShowLocationShadowsCover([NotNull] object owner, [NotNull] string reason, bool ignoreCount = false);

		/// <summary>
		/// Указать, отображать ли действия (например, лупу).
		/// </summary>
		void SetActionsShowed(bool actionsShowed);

		/// <summary>
		/// Создать задачу, анимированно подсвечивающую переводимые тексты.
		/// </summary>
		[NotNull]
		ITask<object> CreateTranslate();

		/// <summary>
		/// Создать задачу отображения окна времени (при открытии локации).
		/// </summary>
		/// <param name="locationInfo">Информация о локации.</param>
		[NotNull]
		ITask<object> CreateShowLocationTime([NotNull] ILocationInfo locationInfo);

		/// <summary>
		/// Создать задачу отображения окна заголовка главы. Выполняется при открытии локации первой агенды.
		/// </summary>
		/// <param name="chapter">Глава, к которой относится локация.</param>
		[NotNull]
		ITask<object> CreateShowChapterTitle(IChapter chapter);

		/// <summary>
		/// Создать задачу отображения окна игры.
		/// </summary>
		/// <param name="asset">Данные фонового ассета игры.</param>
		/// <param name="gameParams">Параметры игры.</param>
		[NotNull]
		ITask<object> CreateShowGameTask([NotNull] IGameBackgroundAsset asset, [NotNull] IGameParams gameParams);

		/// <summary>
		/// Создать задачу отображения окна локации.
		/// </summary>
		[NotNull]
		ITask<object> CreateShowLocationTask();

		/// <summary>
		/// Создать задачу отображения окна расследования с комиксами.
		/// </summary>
		/// <param name="comics">Комиксы персонажей.</param>
		[NotNull]
		IShowLaunchScreenTask CreateShowInvestigationLaunchScreen([NotNull] IComics comics);

		/// <summary>
		/// Создать задачу отображения окна локации с комиксами.
		/// </summary>
		/// <param name="comics">Комиксы персонажей.</param>
		[NotNull]
		IShowLaunchScreenTask CreateShowLocationLaunchScreen([NotNull] IComics comics);

		/// <summary>
		/// Создать задачу отображения окна из главного игрового экрана.
		/// </summary>
		[NotNull]
		ITask<object> CreateShowMainLaunchScreen();

		/// <summary>
		/// Создать задачу отображения всплывающей подсказки о новой задаче.
		/// </summary>
		/// <param name="mission">Задача</param>
		/// <param name="chapter">Глава</param>
		[NotNull]
		ITask<object> CreateShowNewMissionHint([NotNull] IMission mission, [NotNull] IChapter chapter);

		/// <summary>
		/// Выполняет всплывающие подсказки для звёзд.
		/// </summary>
		[NotNull]
		ITask<object> CreateShowStarsPopupWindow();

		/// <summary>
		/// Создать задачу отображения последовательноси анимаций задачи.
		/// </summary>
		[NotNull]
		ITaskSequence<object> CreateShowMissionSequence();

		/// <summary>
		/// Отобразить затемнение экрана на которм есть отверстия,
		/// между уровнями затемнения есть дуги.
		/// </summary>
		void ShowFillCover();

		/// <summary>
		/// Скрыть затемнение экрана на которм есть отверстия,
		/// между уровнями затемнения есть дуги.
		/// </summary>
		void HideFillCover();

		/// <summary>
		/// Добавить прорезь в экране на которм есть отверстия,
		/// между уровнями затемнения есть дуги.
		/// </summary>
		void AddFillCoverHole(Rect rect, float cornerRadius = -1);

		/// <summary>
		/// Добавить прорезь в экране на которм есть отверстия,
		/// между уровнями затемнения есть дуги.
		/// </summary>
		void AddFillCoverHole(Rect rect, bool isBlockRaycasts, float cornerRadius = -1);

		/// <summary>
		/// Удалить все прорези с экрана на которм есть отверстия,
		/// между уровнями затемнения есть дуги.
		/// </summary>
		void ClearFillCoverHoles();
	}
}
