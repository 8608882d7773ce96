/*
 * Moves the game from the current chapter to the next one. DoExecute disables event input and asks
 * the game service for the next chapter; the response supplies the season and chapter numbers, and
 * a sequence then ends the current chapter and starts the new one. Input is re-enabled once that
 * sequence has been started, or in OnComplete if the task ends before that, and the started
 * chapter becomes this task's result.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
	public class NextChapterTask
		: ChapterTask<IChapter>
	{
		private IChapterContoller _chapterController;
		private IInputController _inputController;
		private ICommonTaskFactory _commonTaskFactory;
		private IGameService _gameService;

		/// <summary>
		/// Excluded from auto-dispose so its result can still be read after the sequence finishes;
		/// it is disposed in DoManagedDispose.
		/// </summary>
		private ITask<IChapter> _startChapterTask;

		/// <summary>
		/// Pairs each DisableEventInputInteraction with exactly one EnableEventInputInteraction, in
		/// whichever of OnNextChapter or OnComplete comes first.
		/// </summary>
		private bool _interactionDisabled = false;

		public NextChapterTask(
			[NotNull] IChapterContoller chapterController,
			[NotNull] IInputController inputController,
			[NotNull] ICommonTaskFactory commonTaskFactory,
			[NotNull] IGameService gameService)
		{
			_chapterController = chapterController ?? throw new ArgumentNullException(nameof(chapterController));
			_inputController = inputController ?? throw new ArgumentNullException(nameof(inputController));
			_commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
			_gameService = gameService ?? throw new ArgumentNullException(nameof(gameService));
		}

		protected override void DoExecute()
		{
			_inputController.DisableEventInputInteraction(
				this,
				"Next chapter prepare",
				"DoExecute");
			_interactionDisabled = true;
			_gameService.NextChapter(OnNextChapter);
		}

		protected override void OnComplete()
		{
			if (_interactionDisabled)
			{
				_inputController.EnableEventInputInteraction(
					this,
					"Next chapter complete",
					"OnComplete");
				_interactionDisabled = false;
			}

			base.OnComplete();
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_chapterController = null;
			_inputController = null;
			_commonTaskFactory = null;
			_gameService = null;
			_startChapterTask?.Dispose();
			_startChapterTask = null;
		}

		private void OnNextChapter(IResult<NextChapterResponseData> res)
		{
			if (!isWorkingPhase)
			{
				return;
			}

			// Both an error and a missing payload count as a failed request.
			if (res.error == null && res.data != null)
			{
				var currentChapter = _chapterController.currentChapter;
				if (currentChapter == null)
				{
					FailWith(ChapterErrorCode.CURRENT_CHAPTER_IS_NOT_DEFINED, "Current chapter is null.",
						Lang.chapterErrorCurrentChapterIsNotDefinedMsg);
					return;
				}

				// Progression is reported for the chapter being left, before the end and start
				// tasks run, so it is sent even if the sequence later fails.
				SAnalytics.progression.NextChapter(currentChapter.season, currentChapter.num);

				var data = res.data;

				var chEndTask = _chapterController.CreateEndChapter(currentChapter);
				var chStartTask = _chapterController.CreateStartChapter((ushort)data.season, (ushort)data.chapter);
				_startChapterTask = this.DisableAutoDispose(chStartTask);

				// Ending the current chapter runs before starting the next one.
				var seqTask = _commonTaskFactory.CreateSequence<object>();
				seqTask.Add(chEndTask);
				seqTask.Add(_startChapterTask);

				ExecuteChildTask(seqTask, OnNextChapterSequenceComplete);

				// Input returns once the chapter change has been started, not after it finishes.
				if (_interactionDisabled)
				{
					_inputController.EnableEventInputInteraction(
						this,
						"Next chapter run",
						"OnNextChapter");
					_interactionDisabled = false;
				}
			}
			else
			{
				FailWith(ChapterErrorCode.NEXT_CHAPTER_REQUEST_FAILED, "NextChapter request failed.",
					Lang.chapterErrorNextChapterRequestFailedMsg, res.error);
			}
		}

		private void OnNextChapterSequenceComplete(ITaskResult<ITask<object>, object> res)
		{
			if (!isWorkingPhase)
			{
				return;
			}

			if (res.error == null)
			{
				// The sequence's own result is not used; the task's result is the chapter returned
				// by the start-chapter task.
				Succeed(_startChapterTask.result.data);
			}
			else
			{
				FailWith(ChapterErrorCode.NEXT_CHAPTER_CHANGE_FAILED, "Next chapter sequence failed.",
					Lang.chapterErrorNextChapterChangeFailedMsg, res.error);
			}
		}
	}
}
