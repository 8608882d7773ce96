/*
 * Contract for the tutorial controller. Setup hands it the player, investigation, window, dialog,
 * UI and game controllers, an update manager, and model and task factories. After that it runs or
 * shows tutorials described by TutorialData and checks arrays of step requirements. It also
 * creates skippable window tasks for single steps and is told when a tutorial has been completed.
 */
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial.Requirements;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	public interface ITutorialController : IController
	{
		/// <summary>
		/// The model factory builds steps and the task factory builds window and tutorial tasks,
		/// matching the two factories declared beside this interface.
		/// </summary>
		void Setup(
			[NotNull] IPlayerController playerController,
			[NotNull] IInvestigationController investigationController,
			[NotNull] IWindowController windowController,
			[NotNull] IDialogController dialogController,
			[NotNull] IUIController uiController,
			[NotNull] IGameController gameController,
			[NotNull] IUpdateManager updateManager,
			[NotNull] ITutorialModelFactory modelFactory,
			[NotNull] ITutorialTaskFactory taskFactory);

		/// <summary>
		/// Запустить туториал.
		/// </summary>
		void RunTutorial();

		/// <summary>
		/// Показать туториал.
		/// </summary>
		/// <param name="data">Модель туториала.</param>
		void ShowTutorial([NotNull] TutorialData data);

		/// <summary>
		/// Проверить выполнение требований.
		/// </summary>
		bool CheckRequirements<TRequirement>([NotNull] TRequirement[] requirements)
			where TRequirement : ITutorialStepRequirement;

		/// <summary>
		/// Создать задачу показа окна туториала.
		/// </summary>
		/// <param name="step">Шаг туториала.</param>
		IShowTutorialWindowTask CreateShowTutorialWindowTask([NotNull] ITutorialStep step);

		/// <summary>
		/// Указать, что туториал пройден.
		/// </summary>
		void TutorialDidComplete([NotNull] ITutorialComplete data);

		/// <summary>
		/// Unlike CreateShowTutorialWindowTask, which opens a window, this only reports whether a
		/// tutorial window is open.
		/// </summary>
		bool IsTutorialWindowOpened();
	}
}
