/*
 * Runs the end-of-level popup. It shows the coin total in two labels, shows the star multiplier,
 * and steps through EndLevelPopupState stages using a state switcher. Setup registers the state
 * callback and starts at Stage1. Closing the window removes that callback, so Setup must run again
 * each time the popup is shown. The skip button is hooked once at initialization and closes the
 * window without result data. On Stage3 the button is relabelled to continue; any other stage
 * gives it the skip label and hides it.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
	public class UIEndLevelPopupWindow : UIWindow<object>, IUIEndLevelPopupWindow
	{
		[SerializeField]
		[DisposeMode(DisposeModeType.Required)]
		private UITextMeshProField _purseLabelDisplay;

		[SerializeField]
		[DisposeMode(DisposeModeType.Required)]
		private UITextMeshProField _coinsLabelDisplay;

		[SerializeField]
		[DisposeMode(DisposeModeType.Required)]
		private UITextMeshProField _starsLabelDisplay;

		[SerializeField]
		[DisposeMode(DisposeModeType.Required)]
		private UIButtonField _skipButton;

		[SerializeField]
		[DisposeMode(DisposeModeType.Required)]
		private EndLevelPopupStateBehaviorField _stateSwitcher;

		[SerializeField]
		[DisposeMode(DisposeModeType.Required)]
		private EndLevelPopupWindowAnimationComponents _animationComponents;

		/// <summary>
		/// Holds the last coin value written through coins or SetCoins; both keep it in step with
		/// the two labels.
		/// </summary>
		private int _coins;

		/// <inheritdoc />
		public override SherlockWindow window => SherlockWindow.EndLevelPopup;

		/// <inheritdoc />
		public IEndLevelPopupWindowAnimationComponents animationComponents => _animationComponents;

		/// <inheritdoc />
		public ITrigger skipTrigger => _skipButton?.value;

		/// <inheritdoc />
		public int coins
		{
			get => _coins;
			// Writes the same number to both the purse label and the coins label, skipping any
			// label that is missing. For example, 120 shows as "120" in each.
			set
			{
				_coins = value;
				var purseLabel = _purseLabelDisplay?.value;
				if (purseLabel != null)
					purseLabel.text = value.ToString();
				var coinsLabel = _coinsLabelDisplay?.value;
				if (coinsLabel != null)
					coinsLabel.text = value.ToString();
			}
		}

		/// <inheritdoc />
		public void Setup(int starMultiplier)
		{
			// The callback is registered before the first SetState call, so it is in place for the
			// initial move to Stage1.
			_stateSwitcher?.value?.AddStateChangeCallback(OnChangeState);

			SetState(EndLevelPopupState.Stage1);

			var starsLabel = _starsLabelDisplay?.value;
			if (starsLabel != null)
				starsLabel.text = FormatterUtil.Multiplier(starMultiplier);
		}

		/// <inheritdoc />
		public void SetCoins(int value)
		{
			// Has the same effect as assigning coins.
			_coins = value;
			var purseLabel = _purseLabelDisplay?.value;
			if (purseLabel != null)
				purseLabel.text = value.ToString();
			var coinsLabel = _coinsLabelDisplay?.value;
			if (coinsLabel != null)
				coinsLabel.text = value.ToString();
		}

		public void SetState(EndLevelPopupState value)
		{
			// Rejects values outside the enum, and None, with InvalidEnumArgumentException, so
			// only real stages reach the switcher.
			if (!Enum.IsDefined(typeof(EndLevelPopupState), value)
			    || value == EndLevelPopupState.None)
				throw new InvalidEnumArgumentException(nameof(value), (int) value, typeof(EndLevelPopupState));

			_stateSwitcher?.value?.SetState(value);
		}

		/// <inheritdoc />
		public override string ToString()
			=> $"{nameof(UIEndLevelPopupWindow)}{{name={name}}}";

		/// <inheritdoc />
		protected override void OnInitialize()
		{
			base.OnInitialize();

			_skipButton?.value?.AddTriggerCallback(OnSkipButtonClicked);
		}

		/// <inheritdoc />
		protected override void DoClearOnClosed()
		{
			_stateSwitcher?.value?.RemoveStateChangeCallback(OnChangeState);
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			// The callback is unhooked before the button field is disposed, while its value can
			// still be reached.
			_skipButton?.value?.RemoveTriggerCallback(OnSkipButtonClicked);

			_purseLabelDisplay?.Dispose();
			_purseLabelDisplay = null;

			_coinsLabelDisplay?.Dispose();
			_coinsLabelDisplay = null;

			_starsLabelDisplay?.Dispose();
			_starsLabelDisplay = null;

			_skipButton?.Dispose();
			_skipButton = null;

			_stateSwitcher?.Dispose();
			_stateSwitcher = null;

			_animationComponents?.Dispose();
			_animationComponents = null;
		}

		private void OnSkipButtonClicked(ITrigger trigger)
			=> Close();

		private void OnChangeState(EndLevelPopupState oldState, EndLevelPopupState currentState)
		{
			if (_skipButton == null)
				return;

			// Stage3 relabels the button to continue and returns before the button is hidden.
			if (currentState == EndLevelPopupState.Stage3)
			{
				_skipButton.value.label = Lang.endLevelPopupContinueButton.ToString();
				return;
			}

			_skipButton.value.label = Lang.endLevelPopupSkipButton.ToString();
			_skipButton.value.SetActive(false);
		}
	}
}
