/*
 * Builds the game service's tasks for local mode, where only setting the mouse name gives a
 * working task. Every other method returns a TmpNotImplemented placeholder that fails on execution
 * and ignores its arguments. Two methods check their input before any task exists: an empty mouse
 * name or an inactive booster type throws at creation instead of failing later through the task.
 * Callers therefore have to handle both an exception from the factory call and a failed task
 * result.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using System;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl.Game
{
	public class F2PGameServiceTaskFactory : F2PServiceFactory, IGameServiceTaskFactory
	{
		public ITask<object> CreateSetMouseName(string mouseName)
		{
			// The task's constructor repeats this check, so the task also rejects an empty name
			// when it is built directly.
			if (string.IsNullOrEmpty(mouseName)) throw new ArgumentNullOrEmptyException("mouseName", mouseName);
			return new F2PSetMouseNameTask(mouseName);
		}

		public ITask<BoolResponseData> CreateSetNotifyEnabled(bool enabled)
		{
			// The enabled flag is dropped, and the placeholder error reads "CreateSetNotifyEnabled
			// is not implemented".
			return TmpNotImplemented<BoolResponseData>();
		}

		public ITask<ITutorialComplete> CreateCompleteTutorial(string tutorialId)
		{
			return TmpNotImplemented<ITutorialComplete>();
		}

		public ITask<PlayerGameData> StartGame(IGameParams gameParam)
		{
			// This method has no Create prefix, so its placeholder error names "StartGame".
			return TmpNotImplemented<PlayerGameData>();
		}

		public ITask<FinishGameResponseData> FinishGame(int gameId, int moves, int goals, FinishGameReason reason, int bonusCoins)
		{
			return TmpNotImplemented<FinishGameResponseData>();
		}

		public ITask<object> CreateUseBooster(BoosterType boosterType)
		{
			// IsActive decides which booster types are accepted, and any other type throws here.
			// An accepted type still only gets a task that fails as not implemented.
			if (!boosterType.IsActive()) throw new ArgumentOutOfRangeException("boosterType");
			return TmpNotImplemented<object>();
		}

		public ITask<object> CreateSaveScene(string data)
		{
			return TmpNotImplemented<object>();
		}

		public ITask<IInvestigationLogEntry> CreateInvestigationStarted()
		{
			return TmpNotImplemented<IInvestigationLogEntry>();
		}

		public ITask<IInvestigationLogEntry> CreateDoAction(int missionNum, int actionIndex, int actionCost)
		{
			return TmpNotImplemented<IInvestigationLogEntry>();
		}

		public ITask<IInvestigationLogEntry> CreateStartActionTimer(int missionNum, int actionIndex)
		{
			return TmpNotImplemented<IInvestigationLogEntry>();
		}

		public ITask<IInvestigationLogEntry> CreateSpeedUpActionTimer(int missionNum, int actionIndex, string speedUpTransactionUid)
		{
			return TmpNotImplemented<IInvestigationLogEntry>();
		}

		public ITask<IInvestigationLogEntry> CreateActionCompleted(int missionNum, int actionIndex, bool missionCompleted)
		{
			return TmpNotImplemented<IInvestigationLogEntry>();
		}

		public ITask<InvestigationCompletedResponseData> CreateInvestigationCompleted()
		{
			return TmpNotImplemented<InvestigationCompletedResponseData>();
		}

		public ITask<NextChapterResponseData> CreateNextChapter()
		{
			return TmpNotImplemented<NextChapterResponseData>();
		}

		public ITask<object> CreateSetIntroShowed()
		{
			return TmpNotImplemented<object>();
		}

		public ITask<object> CreateAppRate(int rate)
		{
			return TmpNotImplemented<object>();
		}

		protected override void DoManagedDispose()
		{
		}
	}
}
