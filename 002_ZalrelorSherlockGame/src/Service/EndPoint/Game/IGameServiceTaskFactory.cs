/*
 * Mirrors IGameService with one factory method per call, taking the same arguments minus the
 * callback. Every method returns a non-null task typed by the response. Calls that return no
 * response data use ITask<object>. Unlike the other methods here, StartGame and FinishGame carry
 * no Create prefix.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Game
{
  public interface IGameServiceTaskFactory : IFactory
  {
    /// <summary>
    /// Unlike SetMouseName on the service, the name passed here must also be non-empty.
    /// </summary>
    [NotNull]
    ITask<object> CreateSetMouseName([NotNull, NotEmpty] string mouseName);
    [NotNull]
    ITask<BoolResponseData> CreateSetNotifyEnabled(bool enabled);
    [NotNull]
    ITask<ITutorialComplete> CreateCompleteTutorial([NotNull, NotEmpty] string tutorialId);
    [NotNull]
    ITask<object> CreateUseBooster(BoosterType boosterType);
    [NotNull]
    ITask<PlayerGameData> StartGame(IGameParams gameParams);
    [NotNull]
    ITask<FinishGameResponseData> FinishGame(int gameId, int moves, int goals, FinishGameReason reason, int bonusCoins);
    [NotNull]
    ITask<object> CreateSaveScene([NotNull, NotEmpty] string data);
    [NotNull]
    ITask<IInvestigationLogEntry> CreateInvestigationStarted();
    [NotNull]
    ITask<IInvestigationLogEntry> CreateDoAction(int missionNum, int actionIndex, int actionCost);
    [NotNull]
    ITask<IInvestigationLogEntry> CreateStartActionTimer(int missionNum, int actionIndex);
    /// <summary>
    /// Speed-up needs a non-empty transaction uid in addition to the mission number and action
    /// index.
    /// </summary>
    [NotNull]
    ITask<IInvestigationLogEntry> CreateSpeedUpActionTimer(int missionNum, int actionIndex, [NotNull, NotEmpty] string speedUpTransactionUid);
    [NotNull]
    ITask<IInvestigationLogEntry> CreateActionCompleted(int missionNum, int actionIndex, bool missionCompleted);
    [NotNull]
    ITask<InvestigationCompletedResponseData> CreateInvestigationCompleted();
    [NotNull]
    ITask<NextChapterResponseData> CreateNextChapter();
    [NotNull]
    ITask<object> CreateSetIntroShowed();
    /// <summary>
    /// The rate is a plain int with no declared range.
    /// </summary>
    [NotNull]
    ITask<object> CreateAppRate(int rate);
  }
}
