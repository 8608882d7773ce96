/*
 * Builds the start-level window. Setup validates its inputs, titles the header with the level
 * number, switches to the requested state, and feeds goals and passive boosters into their data
 * groups. Both the play and replay buttons close the window with isStartGame set to true. Scale
 * and alpha go to the animated content transform instead of the window root. On close the booster
 * group's context and items are cleared. Disposal releases every field, unhooks the buttons and
 * resets the replay sound.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
	public class UIStartLevelWindow : UIWindow<StartLevelWindowCloseData>, IUIStartLevelWindow
	{
		[DisposeMode(DisposeModeType.Required)]
		[SerializeField]
		private UIWindowHeaderField _headerDisplay;

		[SerializeField]
		private StartLevelWindowGoalDataGroupField _goalDataGroupView;

		[SerializeField]
		private StartLevelWindowBoosterDataGroupField _boosterDataGroupView;

		[SerializeField]
		private UIButtonField _playButton;

		[SerializeField]
		private UIButtonField _replayButton;

		[SerializeField]
		private StartLevelWindowStateBehaviourField _stateSwitcher;

		[SerializeField]
		[DisposeMode(DisposeModeType.Required)]
		private StartLevelWindowAnimationComponents _animationComponents;

		/// <summary>
		/// Exposed to callers through replaySound; nothing in this class plays it.
		/// </summary>
		[SerializeField]
		protected SoundEffect _replaySound;

		/// <inheritdoc />
		public override SherlockWindow window => SherlockWindow.StartLevel;

		/// <inheritdoc />
		public SoundEffect replaySound => _replaySound;

		/// <inheritdoc />
		public override Vector3 scale
		{
			// Requires _animationComponents to be set, since it is dereferenced without a null
			// check.
			get => _animationComponents.contentTransform.scale;
			set => _animationComponents.contentTransform.scale = value;
		}

		/// <inheritdoc />
		public override float alpha
		{
			get => _animationComponents.contentTransform.alpha;
			set => _animationComponents.contentTransform.alpha = value;
		}

		/// <summary>
		/// Both factories are forwarded to their data groups and only take effect if the group
		/// field is non-null.
		/// </summary>
		public IDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>> boosterRendererFactory
			{ set => _boosterDataGroupView?.value.SetDataRendererFactory(value); }
		public IDataRendererFactory<IGoal> goalRendererFactory
			{ set => _goalDataGroupView?.value.SetDataRendererFactory(value); }

		public IStartLevelWindowAnimationComponents animationComponents => _animationComponents;

		public void Setup(IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters,
		                  IModelList<IGoal> goals,
		                  IBoosterContext context,
		                  int levelNum,
		                  StartLevelWindowState mode)
		{
			if (passiveBoosters == null)
				throw new ArgumentNullException(nameof(passiveBoosters));
			if (goals == null)
				throw new ArgumentNullException(nameof(goals));
			if (context == null)
				throw new ArgumentNullException(nameof(context));
			// Level numbers start at 1, so zero or a negative number throws, as does the None
			// state.
			if (levelNum <= 0)
				throw new ArgumentOutOfRangeException(nameof(levelNum));
			if (mode == StartLevelWindowState.None)
				throw new ArgumentOutOfRangeException(nameof(mode));

			var header = _headerDisplay?.value;
			if (header != null)
				header.title = string.Format(Lang.startLevelWindowTitle.ToString(), levelNum);

			_stateSwitcher?.value.SetState(mode);

			_goalDataGroupView?.value.SetDataProvider(goals);

			var boosterGroup = _boosterDataGroupView?.value;
			if (boosterGroup != null)
			{
				// The context goes in before the items, so the group already holds it when it
				// receives the list.
				boosterGroup.SetContext(context);
				boosterGroup.SetDataProvider(passiveBoosters);
			}
		}

		/// <inheritdoc />
		public override string ToString()
			=> $"{nameof(UIStartLevelWindow)}{{name={name}}}";

		/// <inheritdoc />
		protected override void OnInitialize()
		{
			base.OnInitialize();

			_playButton?.value?.AddTriggerCallback(OnPlayButtonClicked);
			// Replay shares the play handler, so both report the same close data.
			_replayButton?.value?.AddTriggerCallback(OnPlayButtonClicked);
		}

		/// <inheritdoc />
		protected override void DoClearOnClosed()
		{
			var component = _boosterDataGroupView?.value;
			if (component != null)
			{
				// Dropping the context and items on close releases the references taken in Setup
				// until the next call sets them again.
				component.SetContext(null);
				component.SetDataProvider(null);
			}
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_headerDisplay?.Dispose();
			_headerDisplay = null;

			_goalDataGroupView?.Dispose();
			_goalDataGroupView = null;

			_boosterDataGroupView?.Dispose();
			_boosterDataGroupView = null;

			_animationComponents?.Dispose();
			_animationComponents = null;

			if (_playButton != null)
			{
				_playButton.value?.RemoveTriggerCallback(OnPlayButtonClicked);
				_playButton.Dispose();
				_playButton = null;
			}

			if (_replayButton != null)
			{
				_replayButton.value?.RemoveTriggerCallback(OnPlayButtonClicked);
				_replayButton.Dispose();
				_replayButton = null;
			}

			_stateSwitcher?.Dispose();
			_stateSwitcher = null;

			// Reset to None so a disposed window no longer reports a sound.
			_replaySound = SoundEffect.None;
		}

		private void OnPlayButtonClicked(ITrigger trigger)
			=> Close(new StartLevelWindowCloseData {isStartGame = true});
	}

	public class StartLevelWindowCloseData
	{
		/// <summary>
		/// True when the window was closed through play or replay.
		/// </summary>
		public bool isStartGame;
	}
}
