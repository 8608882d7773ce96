/*
 * Shows the level-exit prompt with the level's goals and a result text, and reports the player's
 * choice. Setup requires a non-empty goal list and a non-empty result text, then hands the goals
 * to the data group and writes the label. The continue and exit buttons are hooked at
 * initialization. They close the window with ExitLevelWindowCloseData carrying Continue or Exit,
 * and disposal unhooks them before releasing their fields.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.UnityCoreLib.Core.Exception;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
	public class UIExitLevelWindow : UIWindow<ExitLevelWindowCloseData>, IUIExitLevelWindow
	{
		[SerializeField]
		private ExitLevelWindowGoalDataGroupField _goalDataGroupView;

		[SerializeField]
		private UITextMeshProField _resultText;

		[SerializeField]
		private UIButtonField _continueButton;

		[SerializeField]
		private UIButtonField _exitButton;

		/// <inheritdoc />
		public override SherlockWindow window => SherlockWindow.ExitLevel;

		/// <inheritdoc />
		public IDataRendererFactory<IGoal> goalRendererFactory { set => _goalDataGroupView?.value.SetDataRendererFactory(value); }

		public void Setup(IModelList<IGoal> goals, string resultText)
		{
			// Both arguments are validated before any view is touched, so a bad call leaves the
			// window unchanged.
			if (goals == null || goals.Count == 0)
				throw new ArgumentNullOrEmptyException(nameof(goals), goals);
			if (string.IsNullOrEmpty(resultText))
				throw new ArgumentNullOrEmptyException(nameof(resultText), resultText);

			_goalDataGroupView?.value?.SetDataProvider(goals);
			var resultLabel = _resultText?.value;
			if (resultLabel != null)
				resultLabel.text = resultText;
		}

		/// <inheritdoc />
		protected override void OnInitialize()
		{
			base.OnInitialize();

			_continueButton?.value?.AddTriggerCallback(OnContinueButtonClicked);
			_exitButton?.value?.AddTriggerCallback(OnExitButtonClicked);
		}

		/// <inheritdoc />
		public override string ToString()
			=> $"{nameof(UIExitLevelWindow)}{{name={name}}}";

		/// <inheritdoc />
		protected override void DoClearOnClosed()
		{
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_goalDataGroupView?.Dispose();
			_goalDataGroupView = null;

			_resultText?.Dispose();
			_resultText = null;

			if (_continueButton != null)
			{
				_continueButton.value?.RemoveTriggerCallback(OnContinueButtonClicked);
				_continueButton.Dispose();
				_continueButton = null;
			}

			if (_exitButton != null)
			{
				_exitButton.value?.RemoveTriggerCallback(OnExitButtonClicked);
				_exitButton.Dispose();
				_exitButton = null;
			}
		}

		private void OnContinueButtonClicked(ITrigger trigger)
			=> Close(CreateCloseData(ExitLevelOption.Continue));

		private void OnExitButtonClicked(ITrigger trigger)
			=> Close(CreateCloseData(ExitLevelOption.Exit));

		/// <summary>
		/// The close data only carries the chosen option; this window takes no further action on
		/// it.
		/// </summary>
		private ExitLevelWindowCloseData CreateCloseData(ExitLevelOption option)
			=> new ExitLevelWindowCloseData {option = option};
	}

	public class ExitLevelWindowCloseData
	{
		/// <summary>
		/// Records which button closed the window: Continue or Exit.
		/// </summary>
		public ExitLevelOption option;
	}
}
