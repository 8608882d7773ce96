/*
 * Shows the notebook window for a chapter and its investigation. CreatePrepareTask builds a
 * sequence of sprite loads for each available mission's icon and for the chapter cover.
 * DoSetupWindow makes this task the window's context and passes in the chapter and investigation.
 * Through IMissionActionContext the window can start or complete a mission action, which forwards
 * to the investigation controller and closes the notebook, or it can open an action's timer window
 * without closing. On completion the window's context is cleared.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Notebook
{
	public class ShowNotebookWindowTask : ShowWindowTask<IUINotebookWindow, object>, IMissionActionContext
	{
		private IResourceController _resourceController;
		private IInvestigationController _investigationController;
		private IChapter _chapter;
		private IInvestigation _investigation;
		private IUIController _uiController;

		public ShowNotebookWindowTask(
			[NotNull] IWindowController windowController,
			[NotNull] IAudioController audioController,
			[NotNull] IResourceController resourceController,
			[NotNull] IInvestigationController investigationController,
			[NotNull] IUIController uiController,
			[NotNull] IUIAnimationFactory uiAnimationFactory)
			: base(windowController, audioController, uiAnimationFactory)
		{
			if (resourceController == null)
				throw new ArgumentNullException("resourceController");
			if (investigationController == null)
				throw new ArgumentNullException("investigationController");
			if (uiController == null)
				throw new ArgumentNullException("uiController");

			this._resourceController = resourceController;
			this._investigationController = investigationController;
			this._uiController = uiController;
		}


		#region properties

		public override CoverMode coverMode { get { return CoverMode.Partial; } }

		protected override string errorDomain { get { return InvestigationErrorCode.domain; } }

		protected override LogSection defaultLogSection { get => LogSection.Notebook; }

		#endregion

		#region methods

		public void Setup([NotNull] IUINotebookWindow window, [NotNull] IChapter chapter, [NotNull] IInvestigation investigation)
		{
			if (chapter == null)
				throw new ArgumentNullException("chapter");
			if (investigation == null)
				throw new ArgumentNullException("investigation");

			this._chapter = chapter;
			this._investigation = investigation;

			// Setup must be called before the task runs, because DoSetupWindow and
			// CreatePrepareTask read _chapter and _investigation.
			SetupComplete(window);
		}

		public void StartAction(IMissionAction action)
		{
			_investigationController.StartAction(action);

			// Close runs only after the investigation controller has been told to start the
			// action.
			Close();
		}

		public void CompleteAction(IMissionAction action)
		{
			_investigationController.CompleteAction(action);

			Close();
		}

		public void OpenActionTimerWindow(IMissionAction action)
		{
			// Unlike StartAction and CompleteAction, this leaves the notebook open.
			_investigationController.OpenActionTimerWindow(action);
		}

		protected override void DoSetupWindow()
		{
			// The context is assigned before the window's Setup, so it is already in place during
			// that call.
			_window.context = this;
			_window.Setup(_chapter, _investigation);

			_uiController.SetActionsShowed(true);
		}

		protected override ITask<object> CreatePrepareTask()
		{
			var taskSequence = new TaskSequence();
			var missions = _investigation.GetAvailableMissions();
			for (int i = 0, len = missions.Count; i < len; i++)
            {
                var mission = missions[i];

                // Missions whose current action is NextChapter share one icon; every other mission
                // gets an icon keyed by its number and the chapter's season and number.
                var resPath = mission.currentAction.type != MissionActionType.NextChapter
                    ? Asset.MissionIcon(mission.num, _chapter.season, _chapter.num)
                    : Asset.NextChapterMissionIcon();
                // The handle is stored on the mission here, while a load task for the same path is
                // only queued. The sprite is therefore loaded when the sequence runs, not in this
                // method.
                mission.iconRes = _resourceController.GetResource<ISprite>(resPath);

                taskSequence.Add(_resourceController.CreateLoadResource<ISprite>(resPath));
            }

            // Загружаем обложку главы.
            var chapterPath = Asset.ChapterCover(_chapter.season, _chapter.num);
            _chapter.coverRes = _resourceController.GetResource<ISprite>(chapterPath);

            // Example: with three available missions the sequence holds four load tasks, with the
            // chapter cover last.
            taskSequence.Add(_resourceController.CreateLoadResource<ISprite>(chapterPath));

			return taskSequence;
		}

		protected override void OnComplete()
		{
			base.OnComplete();

			// Clearing the context means the window no longer refers to this completed task.
			if (_window != null) _window.context = null;
		}

		protected override void DoManagedDispose()
		{
			this._resourceController = null;
			this._chapter = null;
			this._investigation = null;
			this._investigationController = null;
			this._uiController = null;
		}

		#endregion
	}
}
