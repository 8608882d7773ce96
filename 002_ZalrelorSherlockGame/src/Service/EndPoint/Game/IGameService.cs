/*
 * Callback-style game service calls covering the mouse name, the notification flag, tutorial
 * completion, boosters, starting and finishing games, scene saving, the investigation flow of
 * actions and timers, chapter progress, the intro flag and app rating. Each call takes a
 * completion callback. Many default it to null, so callers may omit it when they do not need the
 * result.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Game
{
  public interface IGameService : IService
  {
    void SetMouseName([NotNull] string mouseName, [CanBeNull] DidComplete onComplete);
    void SetNotifyEnabled(bool enabled, [CanBeNull] DidComplete<BoolResponseData> onComplete);
    void CompleteTutorial([NotNull, NotEmpty] string tutorialId, [CanBeNull] DidComplete<ITutorialComplete> onComplete);
    void UseBooster(BoosterType boosterType, DidComplete onComplete);
    void StartGame([NotNull] IGameParams gameParams, [CanBeNull] DidComplete<PlayerGameData> onComplete = null);
    /// <summary>
    /// FinishGame takes the game id, the counts of moves and goals, the finish reason and bonus
    /// coins; its callback has no default and no null annotation.
    /// </summary>
    void FinishGame(int gameId, int moves, int goals, FinishGameReason reason, int bonusCoins, DidComplete<FinishGameResponseData> onComplete);
    void SaveScene([NotNull, NotEmpty] string data, [CanBeNull] DidComplete onComplete = null);
    void InvestigationStarted(DidComplete<IInvestigationLogEntry> onComplete = null);
    /// <summary>
    /// The action calls address an action by mission number and action index, and each passes an
    /// investigation log entry to its callback.
    /// </summary>
    void DoAction(int missionNum, int actionIndex, int actionCost, DidComplete<IInvestigationLogEntry> onComplete = null);
    void StartTimer(int missionNum, int actionIndex, DidComplete<IInvestigationLogEntry> onComplete = null);
    /// <summary>
    /// Speeding up a timer also needs a non-empty speed-up transaction uid.
    /// </summary>
    void SpeedUpTimer(int missionNum, int actionIndex, [NotNull, NotEmpty] string speedUpTransactionUid, DidComplete<IInvestigationLogEntry> onComplete = null);
    void ActionCompleted(int missionNum, int actionIndex, bool missionCompleted, DidComplete<IInvestigationLogEntry> onComplete = null);
    void InvestigationCompleted(DidComplete<InvestigationCompletedResponseData> onComplete = null);
    void NextChapter(DidComplete<NextChapterResponseData> onComplete = null);
    void SetIntroShowed(DidComplete onComplete = null);
    void AppRate(int rate, DidComplete onComplete = null);
  }
}
