/*
 * Drives the level-complete popup through three window states. DoSetupWindow shows Stage1 and
 * plays the open animation, then switches to Stage2 and asks the delegate to activate bonuses.
 * While bonuses run, AddCoins plays coin fly animations toward a growing total.
 * BonusActivationCompleted hides the game panels. Once prizes are also set, the delegate gets
 * ReadyToFinishGame. SetFinishScreen shows Stage3, syncs the coins with the prize list and plays
 * the stage-complete animation. The close animation flies the prizes off and consumes them once;
 * an errored completion also consumes them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening.Core.Enums;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
	/// <summary>
	/// Задача показа окна окончания уровня
	/// </summary>
	public class ShowLevelCompleteWindowTask : ShowWindowTask<IUIEndLevelPopupWindow>, IShowLevelCompleteWindowTask
	{
		private int _starsMultiplier;

		private IUIController _uiController;

		private IGameUIController _gameUIController;

		private ICommonTaskFactory _commonTaskFactory;

		private IGameplayLevelCompleteDelegate _gameplayLevelCompleteDelegate;

		private IEndLevelPopupWindowCloseAnimation _prizeAnimation;

		/// <summary>
		/// This is the running coin total: it starts from the Setup value and each AddCoins call
		/// adds to it.
		/// </summary>
		private int _coins;

		private TaskHolder _holder;

		private IReadOnlyList<IPrize> _prizeList;

		/// <summary>
		/// These are coin fly animations still in flight. The coin sync with the prize list waits
		/// until this list is empty.
		/// </summary>
		private List<ITask<object>> _flyAnimations;

		private Action _consumePrizeCallback;

		/// <summary>
		/// This flag is set by BonusActivationCompleted. It is one of the two conditions, along
		/// with a set prize list, for ReadyToFinishGame.
		/// </summary>
		private bool _finishScreenPrepared;

		private IAnimation _stageCompleteAnimation;

		/// <summary>
		/// This flag records a close tap made while the stage-complete animation plays, so the
		/// window can close after that animation ends.
		/// </summary>
		private bool _closeRequested;
		
		public ShowLevelCompleteWindowTask(
				[NotNull] IUIController uiController,
				[NotNull] IGameUIController gameUIController,
				[NotNull] IWindowController windowController,
				[NotNull] IAudioController audioController,
				[NotNull] ICommonTaskFactory commonTaskFactory,
				[NotNull] IUIAnimationFactory uiAnimationFactory)
			: base(windowController, audioController, uiAnimationFactory)
		{
			_uiController = uiController ?? throw new ArgumentNullException(nameof(uiController));
			_gameUIController = gameUIController ?? throw new ArgumentNullException(nameof(gameUIController));
			_commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
		}
		
		public override CoverMode coverMode => CoverMode.Hide;

		protected override string errorDomain => GameErrorCode.domain;

		protected override LogSection defaultLogSection => LogSection.Gameplay;

		public void Setup([NotNull] IUIEndLevelPopupWindow window,
				[NotNull] IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate,
				int starsMultiplier,
				int coins)
		{
			if (gameplayLevelCompleteDelegate == null)
				throw new ArgumentNullException(nameof(gameplayLevelCompleteDelegate));

			_gameplayLevelCompleteDelegate = gameplayLevelCompleteDelegate;
			_starsMultiplier = starsMultiplier;
			_coins = coins;
			// The window's coin display starts at zero, while _coins keeps the value that the open
			// animation uses.
			window.coins = 0;
			
			SetupComplete(window);
		}

		/// <summary>
		/// Each call raises the total before creating its animation. For example, with 100 coins
		/// from Setup, AddCoins(20) animates toward 120 and a following AddCoins(30) animates
		/// toward 150.
		/// </summary>
		public void AddCoins(int coins, Vector3 position)
		{
			RequireWorkingPhase();

			// The holder is created on first use and reused by later calls. DoInterrupt interrupts
			// it and DoManagedDispose disposes it.
			if (_holder == null)
				_holder = _commonTaskFactory.CreateHolder();

			_coins += coins;
			var animation = _uiAnimationFactory.CreateLevelCompleteCoinsFlyAnimation(
					_window,
					position,
					_coins);

			if (_flyAnimations == null)
				_flyAnimations = new List<ITask<object>>();
			_flyAnimations.Add(animation);
			
			_holder.Execute(animation, OnCoinFlyAnimationComplete);
		}

		public void BonusActivationCompleted()
		{
			RequireWorkingPhase();
			
			//Hide elements
			_gameUIController.SetGamePanelVisibility(false);
			_gameUIController.SetSettingsPanelVisibility(false);
			_gameUIController.SetAccumulativeBonusPanelVisibility(false);
			_gameplayLevelCompleteDelegate.HideFieldView();

			// The panels are hidden before the prepared flag is set, so ReadyToFinishGame never
			// fires while they are still shown.
			OnPrepareFinishScreenCompleted();
		}

		public void SetPrizes(IReadOnlyList<IPrize> prizeList, Action consumePrize)
		{
			if (prizeList == null)
				throw new ArgumentNullException(nameof(prizeList));
			if (consumePrize == null)
				throw new ArgumentNullException(nameof(consumePrize));
			RequireWorkingPhase();
			
			_prizeList = prizeList;
			_consumePrizeCallback = consumePrize;
			// SetPrizes and BonusActivationCompleted may arrive in either order; whichever comes
			// second triggers ReadyToFinishGame.
			CheckAndCallReadyToFinishGame();
		}

		public void SetFinishScreen()
		{
			RequireWorkingPhase();
			
			// SetPrizes must run first, because the coin sync reads the prize list.
			if (_prizeList == null)
				throw new InvalidOperationException("Prize list is not set");

			_window.SetState(EndLevelPopupState.Stage3);
			
			// If coin animations are still flying, the sync is deferred until
			// OnCoinFlyAnimationComplete sees the last one finish.
			if (_flyAnimations == null || _flyAnimations.Count == 0)
				CheckAndSetCoins();

			_uiController.ShowLocationScreenTopElements(_uiController, GetReason(), false);
			_uiController.DisableLocationScreenTopElementsInteraction(_uiController, GetReason());
			// The window's cover is replaced with a partial cover for the finish screen.
			_windowController.RemoveCoverState(_window);
			_windowController.AddCoverState(_window, CoverMode.Partial);
			
			_stageCompleteAnimation = _uiAnimationFactory.CreateEndLevelPopupWindowStageCompleteAnimation(_window);
			// The close-click handling checks the stored animation until
			// OnStageCompleteAnimationCompleted clears it.
			ExecuteChildTask(_stageCompleteAnimation, OnStageCompleteAnimationCompleted);
		}

		protected override ITask<object> CreateOpenAnimation()
		{
			// There is no base open animation, because DoSetupWindow plays the level-complete open
			// animation itself.
			return null;
		}

		protected override ITask<object> CreateCloseAnimation()
		{
			_prizeAnimation = _uiAnimationFactory.CreateEndLevelPopupWindowCloseAnimation(_window);
			
			// OnComplete removes this subscription.
			_prizeAnimation.onPrizesFlyComplete += OnPrizesFlyCompleteCallback;

			return _prizeAnimation;
		}

		protected override void OnCloseButtonClicked(IUIWindow window)
		{
			// The finish screen's animation plays the stars that the close animation flies off, so a
			// tap while it plays closes the window once it has ended.
			if (isWorkingPhase && _stageCompleteAnimation != null)
				_closeRequested = true;
			else
				base.OnCloseButtonClicked(window);
		}

		protected override ITask<object> CreatePrepareTask()
		{
			//Ничего не требуется подготавливать
			return null;
		}

		protected override void DoSetupWindow()
		{
			_window.Setup(_starsMultiplier);
			_window.SetState(EndLevelPopupState.Stage1);
			
			IAnimation anim = _uiAnimationFactory.CreateOpenLevelCompleteWindowAnimation(_window, _coins);
			ExecuteChildTask(anim, OnReadyToActivateBonus);
		}

		protected override void OnComplete()
		{
			base.OnComplete();

			// When the task ends with an error and the prizes have not been consumed yet, they are
			// consumed here, since the prize fly callback may never fire.
			if (result.error != null && _consumePrizeCallback != null)
			{
				ConsumePrizes();
			}

			if (_prizeAnimation != null)
			{
				_prizeAnimation.onPrizesFlyComplete -= OnPrizesFlyCompleteCallback;
				// A still-running prize animation is interrupted, so it does not keep playing
				// after the task has completed.
				if (_prizeAnimation.isExecuting)
					_prizeAnimation.Interrupt();
			}

			_uiController.EnableLocationScreenTopElementsInteraction(_uiController, GetReason());
		}

		protected override void DoInterrupt()
		{
			base.DoInterrupt();
			
			_holder?.Interrupt();
		}

		protected override void DoManagedDispose()
		{
			_uiController = null;
			_gameUIController = null;
			_gameplayLevelCompleteDelegate = null;
			_prizeAnimation?.Dispose();
			_prizeAnimation = null;
			_holder?.Dispose();
			_holder = null;
			_commonTaskFactory = null;
			_prizeList = null;
			_consumePrizeCallback = null;
			_finishScreenPrepared = false;
			_stageCompleteAnimation = null;
			_closeRequested = false;

			if (_flyAnimations != null)
			{
				_flyAnimations.Clear();
				_flyAnimations = null;
			}
		}

		private void OnPrizesFlyCompleteCallback()
		{
			ConsumePrizes();
		}

		private void OnCoinFlyAnimationComplete(ITaskResult<ITask<object>, object> taskResult)
		{
			// Each finished animation is removed. When the last one finishes after the prizes are
			// set, the window's coins are synced. An error is only logged and does not stop the
			// sync.
			if (_flyAnimations != null)
				_flyAnimations.Remove(taskResult.task);

			if (_prizeList != null)
			{
				if (_flyAnimations == null || _flyAnimations.Count == 0)
				{
					CheckAndSetCoins();
				}
			}

			if (taskResult.error != null)
			{
				ULog.Error("Coin fly animation failed! Error: " + taskResult.error);
			}
		}

		/// <summary>
		/// For every coins prize, the window's coin count is set to the prize count. An error is
		/// logged if the value shown before the sync differs; for example, 140 shown against a
		/// prize of 150 logs an error.
		/// </summary>
		private void CheckAndSetCoins()
		{
			if (_prizeList != null)
			{
				var prev = _window.coins;

				var prizesCount = _prizeList.Count;
				for (int i = 0; i < prizesCount; i++)
				{
					var prize = _prizeList[i];

					if (prize.type == PrizeType.Coins)
					{
						_window.coins = (int) prize.count;

						if (prev != prize.count)
							LogUtil.Error($"Different coins count. Expected {prize.count} but was {prev}",
									nameof(ShowLevelCompleteWindowTask));
					}
				}
			}
		}
		
		private void OnPrepareFinishScreenCompleted()
		{
			_finishScreenPrepared = true;
			CheckAndCallReadyToFinishGame();
		}

		private void OnStageCompleteAnimationCompleted(ITaskResult<ITask<object>, object> r)
		{
			// Clearing the field sends later close taps straight to the base handler. A tap that
			// was recorded during the animation closes the window now.
			_stageCompleteAnimation = null;
			if (isWorkingPhase && _closeRequested)
				Close();
		}

		private void OnReadyToActivateBonus(ITaskResult<ITask<object>, object> r)
		{
			// State moves on only if the task is still working, so a task that was interrupted or
			// closed during the open animation does not activate bonuses.
			if (isWorkingPhase)
			{
				_window.SetState(EndLevelPopupState.Stage2);
				_gameplayLevelCompleteDelegate.ActivateBonuses();
			}
		}
		
		private void ConsumePrizes()
		{
			if (_consumePrizeCallback != null)
			{
				// The field is cleared before the invocation, so the prize callback runs at most
				// once, even if ConsumePrizes is reached again from the close animation or from
				// OnComplete.
				var callback = _consumePrizeCallback;
				_consumePrizeCallback = null;
				callback();
			}
		}

		private void RequireWorkingPhase([CallerMemberName] string callerName = null)
		{
			// CallerMemberName fills in the public method's name, so the exception message names
			// the call that was made in the wrong phase.
			if (!isWorkingPhase)
				throw new InvalidOperationException(
						LogUtil.CreateMessage("Invalid task execute phase.", nameof(ShowLevelCompleteWindowTask), callerName));
		}

		private void CheckAndCallReadyToFinishGame()
		{
			if (isWorkingPhase && _prizeList != null && _finishScreenPrepared)
				_gameplayLevelCompleteDelegate.ReadyToFinishGame();
		}
	}
}
