/*
 * Finishes an investigation. Unless the investigation model already records a received prize, it
 * asks the game service for the completion result. On success it stores the returned log entry and
 * shows the prize window as a child task. DoExecute either starts that request or succeeds at
 * once. OnInvestigationCompleted handles the asynchronous reply. OnComplete sends
 * investigation-complete analytics whenever the task ends without an error, and then runs the base
 * completion. The isGotPrize flag on the shared investigation model makes a later run skip the
 * request.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Prize;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public class InvestigationCompletedTask : InvestigationTask
    {
        private IPrizeController _prizeController;
        private IGameService _gameService;
        private Model.Investigation.IInvestigation _investigation;

        public InvestigationCompletedTask([NotNull] IPrizeController prizeController,
            [NotNull] IGameService gameService,
            [NotNull] Model.Investigation.IInvestigation investigation)
        {
            if (prizeController == null) throw new ArgumentNullException(nameof(prizeController));

            if (gameService == null) throw new ArgumentNullException(nameof(gameService));
            if (investigation == null) throw new ArgumentNullException(nameof(investigation));

            _prizeController = prizeController;
            _gameService = gameService;
            _investigation = investigation;
        }

        protected override void DoExecute()
        {
            // If the prize was already received, the service call is skipped entirely.
            if (!_investigation.isGotPrize)
            {
                _gameService.InvestigationCompleted(OnInvestigationCompleted);
            }
            else
            {
                Succeed();
            }
        }

        protected override void OnComplete()
        {
            // This also covers the skipped-request path, which succeeds with no error, so
            // analytics can be sent again on a repeated run.
            if (result.error == null)
            {
                var chapter = _investigation.chapter;
                SAnalytics.progression.InvestigationComplete(chapter.season, chapter.num);
            }

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _prizeController = null;
            _investigation = null;
            _gameService = null;
        }

        private void OnInvestigationCompleted(Zalrelor.UnityCoreLib.Core.Result.IResult<InvestigationCompletedResponseData> res)
        {
            // Replies that arrive after the task left its working phase are dropped so they cannot
            // complete or fail it.
            if (!isWorkingPhase) return;

            if (res.error == null)
            {
                // If the data is null, both values become null, and the code falls through to the
                // empty-prizes path below.
                var prizes = res.data?.prizes;
                var logEntry = res.data?.logEntry;

                if (prizes != null)
                {
                    // The flag is set as soon as a prizes array exists, even if every element in
                    // it is null.
                    _investigation.isGotPrize = true;
                    // The loop only looks for the first non-null prize. The window receives the
                    // whole array, not that one element: for [null, p], the window opens at i = 1
                    // with both entries.
                    for (int i = 0, cnt = prizes.Length; i < cnt; i++)
                    {
                        var prize = prizes[i];
                        if (prize != null)
                        {
                            if (logEntry != null)
                            {
                                _investigation.AddLogEntry(logEntry);
                            }

                            // The window task is started and this task completes through it. Here
                            // res.error is null because this branch only runs on a successful
                            // reply.
                            ExecuteChildTaskAndComplete(_prizeController.CreateShowInvestigationPrizeWindow(prizes),
                                InvestigationErrorCode.SHOW_INVESTIGATION_PRIZE_FAILED,
                                "Show investigation prize window failed",
                                Lang.investigationErrorShowInvestigationPrizeFailedMsg, res.error);
                            // Returning here skips the success call below.
                            return;
                        }
                    }
                }

                // Reached when prizes is null, empty or holds only nulls. The log entry is still
                // recorded once.
                if (logEntry != null)
                {
                    _investigation.AddLogEntry(logEntry);
                }

                // The missing prizes are only logged as an error, and the task still succeeds.
                ULog.Error(LogUtil.CreateMessage(
                    "Empty prizes: " + LogUtil.Join(prizes), nameof(InvestigationCompletedTask),
                    nameof(OnInvestigationCompleted)));

                Succeed();
            }
            else
            {
                FailWith(InvestigationErrorCode.INVESTIGATION_COMPLETED_REQUEST_FAILED,
                    "InvestigationCompleted request failed",
                    Lang.investigationErrorInvestigationCompletedRequestFailedMsg,
                    res.error);
            }
        }
    }
}
