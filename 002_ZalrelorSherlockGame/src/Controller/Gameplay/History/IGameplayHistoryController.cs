/*
 * Controls the recorded gameplay history. Setup takes a non-null time manager. GameStarted takes
 * the game parameters and a random seed. GameUpdate is called per update, and each event method
 * records one player or game action. The history can be written to the log with LogHistory or
 * returned as a string with GetHistory.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.History
{
	public interface IGameplayHistoryController : IController, IDisposable
	{
		/// <summary>
		/// The time manager must not be null.
		/// </summary>
		void Setup([NotNull] ITimeManager timeManager);

		void GameStarted(IGameParams gameParams, int seed);
		void GameUpdate();
		void BoosterApplied(BoosterType boosterType, Position position);
		void ComboActivated(Position position);
		void SwapApplied(Position sourcePosition, Position targetPosition);
		void OutOfMovesLeft();
		void MovesAdded(int count);
		void BonusAdded(ComboType type, int count);

		void LogHistory();
		string GetHistory();
	}
}
