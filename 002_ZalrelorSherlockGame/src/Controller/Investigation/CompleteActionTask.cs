/*
 * Reports one finished mission action to the game service and, once the service confirms, records
 * the returned log entry, sends progression analytics and marks the action complete. DoExecute
 * starts the request, but next-chapter actions succeed at once without a request.
 * OnActionCompleted handles the asynchronous reply and ends the task with either success or a
 * localized failure. OnComplete then marks the action complete, but only when the result carries
 * no error.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public class CompleteActionTask : MissionActionBaseTask
    {
        private IGameService _gameService;

        public CompleteActionTask([NotNull] IInputController inputController,
            [NotNull] ISceneSaveController sceneSaveController,
            [NotNull] IInvestigationTaskFactory factory, [NotNull] IGameService gameService,
            [NotNull] IInvestigation investigation, [NotNull] IMission mission,
            [NotNull] IMissionAction action) :
            base(inputController, sceneSaveController, factory, investigation, mission, action)
        {
            if (gameService == null) throw new ArgumentNullException(nameof(gameService));

            _gameService = gameService;
        }

        protected override void DoExecute()
        {
            // The action's position in the mission's action list is sent with the mission number
            // to identify the action.
            var actionNum = _mission.GetActionIndex(_action);
            if (_action.type != MissionActionType.NextChapter)
            {
                // The third argument says whether this is the mission's last action: with 4
                // actions, index 3 gives true.
                _gameService.ActionCompleted(_mission.num, actionNum,
                    (_mission.actions.Length - 1) == actionNum,
                    OnActionCompleted);
            }
            else
            {
                // No request is sent here, so no log entry or analytics are produced for this
                // action type.
                Succeed();
            }
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // The isCompleted check keeps Complete from running on an action that is already
            // complete.
            if (result.error == null && !_action.isCompleted)
            {
                // Complete if not completed yet.
                _action.Complete();
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _gameService = null;
        }

        private void OnActionCompleted(IResult<IInvestigationLogEntry> res)
        {
            // A reply that arrives after the task has left its working phase, for example after an
            // interrupt, is dropped, so it cannot finish the task.
            if (!isWorkingPhase) return;

            if (res.error == null)
            {
                _investigation.AddLogEntry(res.data);
                var chapter = _investigation.chapter;
                SAnalytics.progression.MissionActionComplete(chapter.season, chapter.num,
                    _mission.num, _mission.GetActionIndex(_action));

                // Mission-complete analytics are sent in addition to the per-action event, not
                // instead of it.
                if (_mission.isCompleted)
                {
                    SAnalytics.progression.MissionComplete(chapter.season, chapter.num,
                        _mission.num);
                }

                Succeed();
            }
            else
            {
                // The service error is passed along with the code and the localized message.
                FailWith(InvestigationErrorCode.ACTION_COMPLETED_REQUEST_FAILED,
                    "ActionCompleted request failed",
                    Game.Controller.Localization.Generated.Lang
                        .investigationErrorActionCompletedRequestFailedMsg,
                    res.error);
            }
        }
    }
}
