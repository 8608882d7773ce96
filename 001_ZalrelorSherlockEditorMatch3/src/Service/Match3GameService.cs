/*
 * Answers game-service calls locally for the level editor instead of sending them anywhere. Only
 * UseBooster and StartGame complete: both invoke the callback synchronously, before returning, and
 * skip it when it is null. UseBooster reports a default-constructed Result, and StartGame reports
 * new PlayerGameData whose id comes from a per-instance counter. Every other request throws
 * NotImplementedException, and Dispose has nothing to release.
 */
using System;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Editor.Match3.Service
{
    /// <summary>
    /// Сервис для работы с игрой в Level Editor'е.
    /// </summary>
    public class Match3GameService : IGameService
    {
        /// <summary>
        /// Counter for StartGame ids. It belongs to this instance, so a new service starts again
        /// from zero.
        /// </summary>
        private int _gameId = 0;

        public void SetMouseName(string mouseName, DidComplete onComplete)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void SetNotifyEnabled(bool enabled, DidComplete<BoolResponseData> onComplete)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void CompleteTutorial(
            string tutorialId,
            DidComplete<ITutorialComplete> onComplete)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        /// <summary>
        /// boosterType is ignored. The call reports completion without touching any inventory, so
        /// booster counts are unaffected by this service.
        /// </summary>
        public void UseBooster(BoosterType boosterType, DidComplete onComplete)
        {
            onComplete?.Invoke(new Result());
        }

        /// <summary>
        /// gameParams is not read. Every call simply starts a new id.
        /// </summary>
        public void StartGame(IGameParams gameParams, DidComplete<PlayerGameData> onComplete = null)
        {
            // The pre-increment makes ids start at 1: the first call reports 1, the second 2. Only
            // id is set, and every other PlayerGameData field keeps its default.
            onComplete?.Invoke(new Result<PlayerGameData>(
                new PlayerGameData()
                {
                    id = ++_gameId,
                }
            ));
        }

        /// <summary>
        /// Unlike StartGame, finishing a game has no local answer, so a caller that finishes
        /// through this service gets an exception.
        /// </summary>
        public void FinishGame(
            int gameId,
            int moves,
            int goals,
            FinishGameReason reason,
            int bonusCoins,
            DidComplete<FinishGameResponseData> onComplete)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void SaveScene(string data, DidComplete onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void InvestigationStarted(DidComplete<IInvestigationLogEntry> onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

#nullable enable
        /// <summary>
        /// The nullable annotation only marks the callback as optional. The call throws before the
        /// callback could be used.
        /// </summary>
        public void DoAction(int missionNum, int actionIndex, int actionCost, DidComplete<IInvestigationLogEntry>? onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void StartTimer(int missionNum, int actionIndex, DidComplete<IInvestigationLogEntry>? onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void SpeedUpTimer(int missionNum, int actionIndex, string speedUpTransactionUid, DidComplete<IInvestigationLogEntry>? onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void ActionCompleted(int missionNum, int actionIndex, bool missionCompleted, DidComplete<IInvestigationLogEntry>? onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");
#nullable disable

        public void InvestigationCompleted(DidComplete<InvestigationCompletedResponseData> onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void NextChapter(DidComplete<NextChapterResponseData> onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void SetIntroShowed(DidComplete onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void AppRate(int rate, DidComplete onComplete = null)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        /// <summary>
        /// Empty because the service holds nothing but an int counter.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
