/*
 * Asks the game service to start the timer of one WithTimer mission action. When the reply
 * arrives, it starts the timer on the local action and adds the returned log entry to the
 * investigation. The service is injected at construction, but mission and action are supplied
 * later through Setup. DoExecute checks CheckIsSetupCompletedOrFail before it sends anything. The
 * request names the action by mission number and by the action's index within that mission.
 */
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Game.View;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Задача запуска таймера действия.
    /// </summary>
    public class ActionWithTimerStartTimerTask : InvestigationTask
    {
        private IGameService _gameService;
        private IMission _mission;
        private IMissionAction _action;

        public ActionWithTimerStartTimerTask(IGameService gameService)
        {
            if (gameService == null)
                throw new ArgumentNullException("gameService");

            _gameService = gameService;
        }

        public void Setup([NotNull]IMission mission, [NotNull]IMissionAction action)
        {
            if (mission == null)
                throw new ArgumentNullException("mission");
            if (action == null)
                throw new ArgumentNullException("action");
            if (action.type != MissionActionType.WithTimer)
                throw new ArgumentException("Must have type " + MissionActionType.WithTimer, "action");

            _mission = mission;
            _action = action;

            // SetupComplete is reached only after all three argument checks pass, so a rejected
            // action leaves the task not set up.
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail()) return;

            // The task stays executing until OnStartTimer handles the reply; nothing completes it
            // before that.
            _gameService.StartTimer(_mission.num, _mission.GetActionIndex(_action), OnStartTimer);
        }

        protected override void DoInterrupt()
        {

        }

        protected override void DoManagedDispose()
        {
            _gameService = null;
            _mission = null;
            _action = null;
        }

        private void OnStartTimer(IResult<IInvestigationLogEntry> res)
        {
            // A reply that arrives after the task has left its working phase is dropped without
            // touching the action.
            if (!isWorkingPhase) return;

            if (res.error == null)
            {
                // The local timer starts only on a reply without an error, so a rejected request
                // leaves the action's timer unstarted.
                _action.StartTimer();
                var entry = res.data;
                // The entry goes to the action's grandparent through null-conditional access. If
                // either parent is missing, the log write is skipped and the task still succeeds.
                _action.parent?.parent?.AddLogEntry(entry);
                Succeed();
                return;
            }

            FailWith(InvestigationErrorCode.START_ACTION_TIMER_REQUEST_FAILED,
                "StartTimer failed.",
                Lang.investigationErrorStartActionTimerRequestFailedMsg, res.error);
        }
    }
}
