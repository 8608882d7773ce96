/*
 * Shows the start-level window for the level described by IGameParams, and lets the player pick or
 * buy boosters there. Setup must run first with the window, the params and a state other than
 * None. Preparation loads booster icons and then goal icons. For the two replay states it can also
 * create a sound player, which is stored by a callback, played as the window shows and stopped as
 * it closes. Any state other than Normal opens with a restart animation, run as a child task, and
 * closes with a restart close animation. The task is passed to the window as its context, so the
 * window's booster taps arrive in ApplyTrigger.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	[PublicAPI]
	public class ShowStartLevelWindowTask : ShowWindowTask<IUIStartLevelWindow, StartLevelWindowCloseData>,
	                                        IBoosterContext, ITriggerContext<IInventoryItem<BoosterType, IBoosterProduct>>,
	                                        IDataContext
	{
		private IGameUIController                               _gameUIController;
		private IIconLoaderFactory                              _taskFactory;
		private IGameParams                                     _gameParams;
		/// <summary>
		/// Set in Setup, where None is rejected, and set back to None on dispose; it chooses the
		/// sound, the animations and what the window is told.
		/// </summary>
		private StartLevelWindowState                           _windowState;
		private ITask<object>                                   _showLivesWindowTask;
		private ITask<object>                                   _purchaseBoosterTask;
		/// <summary>
		/// Created only during preparation for replay states; played in WindowWillShow, stopped in
		/// WindowWillClose and disposed in DoManagedDispose.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private IAudioPlayer                                    _openWindowForReplaySoundPlayer;
		/// <summary>
		/// Non-null only while the open animation is running, so WindowWillClose interrupts it only
		/// if it has not finished.
		/// </summary>
		private ITask<object>                                   _restartAnimation;

		protected override LogSection defaultLogSection => LogSection.Gameplay;

		/// <summary>
		/// Throws ArgumentNullException for a null gameUIController or taskFactory; the other
		/// dependencies are checked by nothing here and go to the base.
		/// </summary>
		public ShowStartLevelWindowTask([NotNull] IWindowController      windowController,
		                                [NotNull] IAudioController       audioController,
		                                [NotNull] IGameUIController      gameUIController,
		                                [NotNull] IUIAnimationFactory    uiAnimationFactory,
		                                [NotNull] IIconLoaderFactory taskFactory)
			: base(windowController, audioController, uiAnimationFactory)
		{
			if (gameUIController == null) throw new ArgumentNullException("gameUIController");
			if (taskFactory == null) throw new ArgumentNullException("taskFactory");
				
			_gameUIController = gameUIController;
			_taskFactory      = taskFactory;
		}

		/// <summary>
		/// The window is not null-checked here; it is handed to SetupComplete only after both
		/// arguments pass their checks.
		/// </summary>
		public void Setup([NotNull] IUIStartLevelWindow window,
		                  [NotNull] IGameParams         gameParams,
		                  StartLevelWindowState         windowState)
		{
			if (gameParams == null) throw new ArgumentNullException("gameParams");
			if (windowState == StartLevelWindowState.None) throw new ArgumentException("Invalid windowState", "windowState");

			_gameParams  = gameParams;
			_windowState = windowState;

			SetupComplete(window);
		}

		/// <summary>
		/// Does nothing when the product is null or unavailable. With a count above zero it toggles
		/// the booster in the shared selection: with [A] selected, tapping A gives [] and tapping B
		/// gives [A, B]. A count of zero or less starts a purchase instead.
		/// </summary>
		public void ApplyTrigger(IInventoryItem<BoosterType, IBoosterProduct> value)
		{
			var product = value.product;
			if (product != null && product.isAvailable)
			{
				if (value.count > 0)
				{
					// Select booster.
					var booster     = value.item;
					var boosters    = _gameParams.selectedBoosters;
					// A booster is added only when it is absent, so toggling alone never puts the
					// same booster in the list twice.
					var index       = boosters.IndexOf(booster);
					if (index == -1)
						boosters.Add(booster);
					else
						boosters.RemoveAt(index);
				}
				else
				{
					// The purchase task gets both the item and the params; its result is not read
					// here.
					_purchaseBoosterTask = _gameUIController.CreatePurchaseBooster(value, _gameParams);
					_purchaseBoosterTask.Execute();
				}
			}
		}

		/// <summary>
		/// Returns whatever gameParams.selectedBoosters yields, the same list that ApplyTrigger
		/// edits.
		/// </summary>
		public IList<BoosterType> GetSelectedBoosters()
			=> _gameParams.selectedBoosters;

		#region Override

		protected override string errorDomain => GameErrorCode.domain;

		/// <summary>
		/// Passive booster icons load first and goal icons after them, one task after the other.
		/// </summary>
		protected override ITask<object> CreatePrepareTask()
		{
			return _taskFactory.CreateBoosterIconsLoader(_gameParams.passiveBoosters)
							   .Sequentially(_taskFactory.CreateGoalIconsLoader(_gameParams.goals));
		}

		protected override void OptionalPrepare(ITaskSequence<ITask<object>> sequence)
		{
			base.OptionalPrepare(sequence);

			if (_windowState == StartLevelWindowState.Replay || _windowState == StartLevelWindowState.ReplayWithUnlimLives)
			{
				// A replaySound of 0 adds no task, so no player is created and the show and close
				// calls on it do nothing.
				if (_window.replaySound != 0)
				{
					var audioAsset  = Asset.SoundEffect(_window.replaySound);
					var task        = _audioController.CreateAudioPlayer(audioAsset, AudioPlayerType.Sound);
					// The sequence waits for the player task; the callback keeps the player so it
					// can be played when the window shows.
					task.AddOnCompleteCallback(OnCreateAudioPlayerComplete);
					sequence.Add(task);
				}
			}
		}

		protected override void DoSetupWindow()
		{
			// Skips all window setup once the task has left its working phase.
			if (!isWorkingPhase)
				return;
				
			_window.Setup(_gameParams.passiveBoosters, _gameParams.goals, this, _gameParams.levelNum, _windowState);

			// Wait restart animation.
			if (_windowState != StartLevelWindowState.Normal)
			{
				_restartAnimation = _uiAnimationFactory.CreateRestartLevelWindowAnimation(_window, _windowState);
				ExecuteChildTask(_restartAnimation);
			}
		}

		/// <summary>
		/// Must match DoSetupWindow: non-Normal states open with the restart animation, so they
		/// close with its counterpart.
		/// </summary>
		protected override ITask<object> CreateCloseAnimation()
		{
			if (_windowState != StartLevelWindowState.Normal)
			{
				return _uiAnimationFactory.CreateCloseRestartLevelWindowAnimation(_window);
			}

			return base.CreateCloseAnimation();
		}

		/// <summary>
		/// Only the lives-window task and the sound player are disposed here; the other references
		/// are just dropped.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_restartAnimation = null;
			_gameParams       = null;
			_gameUIController = null;
			_showLivesWindowTask?.Dispose();
			_showLivesWindowTask = null;
			_taskFactory         = null;
			_windowState         = StartLevelWindowState.None;

			_openWindowForReplaySoundPlayer?.Dispose();
			_openWindowForReplaySoundPlayer = null;
		}

		protected override void WindowWillShow(IUIStartLevelWindow window)
		{
			_openWindowForReplaySoundPlayer?.Play();

			base.WindowWillShow(window);
		}

		protected override void WindowWillClose(IUIStartLevelWindow window)
		{
			_openWindowForReplaySoundPlayer?.Stop();
			_restartAnimation?.Interrupt();
				
			base.WindowWillClose(window);
		}

		/// <summary>
		/// The base runs first; the field is then cleared so a later close does not interrupt an
		/// animation that has already finished.
		/// </summary>
		protected override void OnChildTaskComplete(ITaskResult<ITask<object>, object> childResult)
		{
			base.OnChildTaskComplete(childResult);
				
			// Restart animation complete.
			if (childResult.task == _restartAnimation)
				_restartAnimation = null;
		}
		#endregion

		#region Callback
		private void OnCreateAudioPlayerComplete(ITaskResult<ITask<IAudioPlayer>, IAudioPlayer> res)
		{
			// Results that arrive after the working phase are dropped. A creation error is ignored
			// and the window shows without the sound. Null data is logged and also leaves the
			// player null.
			if (!isWorkingPhase)
				return;

			if (res.error == null)
			{
				if (res.data != null)
					_openWindowForReplaySoundPlayer = res.data;
				else
					ULog.Error("ShowStartLevelWindowTask::OnCreateAudioPlayerComplete: Completed, but result data is null");
			}
		}
		#endregion
	}
}
