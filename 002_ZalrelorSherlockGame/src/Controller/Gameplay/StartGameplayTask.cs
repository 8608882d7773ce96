/*
 * Starts an already-created gameplay and completes once the game controller reports Ready. Setup
 * must supply the gameplay first. With no state trigger it logs a warning, starts the gameplay and
 * succeeds at once. Otherwise it subscribes to the trigger, shows a preloader, starts the gameplay
 * and waits; OnComplete hides the preloader.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public class StartGameplayTask : GameTaskBase
	{
		private IGameplay       _gameplay;
		private IUIController   _uiController;
		private IGameController _gameController;

		public                          StartGameplayTask([NotNull] IGameController        gameController,
		                                                  [NotNull] IUIController          uiController)
		{
			_gameController = gameController ?? throw new ArgumentNullException("gameController");
			_uiController   = uiController   ?? throw new ArgumentNullException("uiController");
		}

		public void Setup([NotNull] IGameplay gameplay)
		{
			_gameplay = gameplay ?? throw new ArgumentNullException("gameplay");
			SetupComplete();
		}

		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail())
				return;

			var gameplay		= _gameplay;
			var uiController	= _uiController;

			// If state trigger not found, start gameplay immediately.
			var stateTrigger    = _gameController.stateTrigger;
			if (stateTrigger == null)
			{
				LogUtil.Warn("Required stateTrigger not found", nameof(StartGameplayTask), nameof(DoExecute));
				gameplay.Start();
				Succeed();
				return;
			}

			// The subscription comes before Start, so a state change raised during Start still
			// reaches OnGameStateChanged.
			AddTrigger(stateTrigger, OnGameStateChanged);
			uiController.ShowGamePreloader(this, "Wait for gameplay readiness.");
			gameplay.Start();
		}

		protected override void DoInterrupt()
		{
		}

		protected override void OnComplete()
		{
			base.OnComplete();
			_uiController.HideGamePreloader(this, "Gameplay is ready");
		}

		protected override void DoManagedDispose()
		{
			_gameplay       = null;
			_uiController   = null;
			_gameController = null;
		}

		/// <summary>
		/// Checks the state on every trigger call; any state other than Ready keeps the task
		/// waiting for the next change.
		/// </summary>
		private void OnGameStateChanged(ITrigger trigger)
		{
			if (!isWorkingPhase)
				return;

			if (_gameController.gameState == GameState.Ready)
				Succeed();
		}
	}
}
