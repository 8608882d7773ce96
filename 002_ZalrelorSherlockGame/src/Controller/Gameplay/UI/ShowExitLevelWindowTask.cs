/*
 * Shows the exit-level window. Setup stores the goals, the gameplay and two flags, then hands the
 * window to the base task. The prepare step loads the goal icon sprites. Window setup picks one of
 * four result texts from the flags and pauses the gameplay, and OnComplete resumes it.
 * DoManagedDispose drops the stored references.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
	/// <summary>
	/// Задача показа окна выхода из уровня
	/// </summary>
	public class ShowExitLevelWindowTask : ShowWindowTask<IUIExitLevelWindow, ExitLevelWindowCloseData>
	{
		private IResourceController _resourceController;

		private IGameplay _gameplay;

		private IModelList<IGoal> _goals;

		private bool _isUnlimitedLivesActive;

		private bool _isBoosterUsed;
		
		public ShowExitLevelWindowTask(
				[NotNull] IWindowController windowController,
				[NotNull] IAudioController audioController,
				[NotNull] IResourceController resourceController,
				[NotNull] IUIAnimationFactory uiAnimationFactory) :
				base(windowController, audioController, uiAnimationFactory)
		{
			if (resourceController == null)
				throw new ArgumentNullException(nameof(resourceController));

			_resourceController = resourceController;
		}

		protected override string errorDomain => GameErrorCode.domain;

		protected override LogSection defaultLogSection => LogSection.Gameplay;
		
		public void Setup([NotNull] IUIExitLevelWindow window, 
				[NotNull, NotEmpty] IModelList<IGoal> goals,
				[NotNull] IGameplay gameplay, 
				bool isUnlimitedLivesActive, 
				bool isBoosterUsed)
		{
			// An empty goals list is rejected as well as null, because the window lists the goals.
			if (goals == null || goals.Count == 0)
				throw new ArgumentNullOrEmptyException(nameof(goals), goals);
			if (gameplay == null)
				throw new ArgumentNullException(nameof(gameplay));

			_gameplay = gameplay;
			_goals = goals;
			_isUnlimitedLivesActive = isUnlimitedLivesActive;
			_isBoosterUsed = isBoosterUsed;
			
			SetupComplete(window);
		}

		/// <summary>
		/// The sequence is created lazily, so this returns null when no goal has an icon asset.
		/// Each load is added with weight 1f, which gives the loads equal shares of the sequence.
		/// </summary>
		protected override ITask<object> CreatePrepareTask()
		{
			ITaskSequence<object> seq = null;

			var goalsCount = _goals.Count;
			for (int i = 0; i < goalsCount; i++)
			{
				// Goals with no icon resource, or with a resource that has no asset, are skipped.
				var asset = _goals[i].iconRes?.asset;
				if (asset != null)
				{
					if (seq == null)
						seq = new TaskSequence();
					seq.Add(_resourceController.CreateLoadResource<ISprite>(asset), 1f);
				}
			}
			
			return seq;
		}
		
		protected override void DoSetupWindow()
		{
			ILocalizedString text;
			// The two flags select the text. For example, unlimited lives active with a booster
			// used gives exitLevelResultBoostersLivesLost, and neither flag set gives
			// exitLevelResultProgressLost.
			if (_isUnlimitedLivesActive)
				text = _isBoosterUsed ? Lang.exitLevelResultBoostersLivesLost : Lang.exitLevelResultLivesLost;
			else
				text = _isBoosterUsed ? Lang.exitLevelResultBoostersProgressLost : Lang.exitLevelResultProgressLost;
			
			_window.Setup(_goals, text.ToString());
			// The task passes itself as the pause owner, and OnComplete passes the same owner to
			// Resume, so the pause and resume calls stay paired.
			_gameplay.Pause(this, GetReason("Showing exit game window"));
		}

		protected override void OnComplete()
		{
			base.OnComplete();
			
			_gameplay.Resume(this, GetReason("Exit game window closed"));
		}

		protected override void DoManagedDispose()
		{
			_resourceController = null;
			_gameplay = null;
			_goals = null;
		}
	}
}
