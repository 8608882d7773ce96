/*
 * Holds what every mission-action task shares: the input and scene-save controllers, the task
 * factory, and the investigation, mission and action it works on. The action is stored as
 * predefinedResult, the base's preset value for the IMissionAction result. When the task completes
 * without an error, the scene is saved, and an InvalidOperationException from that save is logged
 * rather than thrown. Disposal drops all six references.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
	public abstract class MissionActionBaseTask : InvestigationTask<IMissionAction>
	{
		protected IInputController _inputController;
		protected ISceneSaveController _sceneSaveController;
		protected IInvestigationTaskFactory _factory;

		protected IInvestigation _investigation;
		protected IMission _mission;
		protected IMissionAction _action;

		protected MissionActionBaseTask([NotNull] IInputController inputController,
			[NotNull] ISceneSaveController sceneSaveController,
			[NotNull] IInvestigationTaskFactory factory,
			[NotNull] IInvestigation investigation,
			[NotNull] IMission mission,
			[NotNull] IMissionAction action)
		{
			if (inputController == null) throw new ArgumentNullException(nameof(inputController));
			if (sceneSaveController == null) throw new ArgumentNullException(nameof(sceneSaveController));
			if (investigation == null) throw new ArgumentNullException(nameof(investigation));
			if (mission == null) throw new ArgumentNullException(nameof(mission));
			if (action == null) throw new ArgumentNullException(nameof(action));

			_inputController = inputController;
			_sceneSaveController = sceneSaveController;
			_factory = factory;
			_investigation = investigation;
			_mission = mission;
			_action = action;

			predefinedResult = action;
		}

		#region Impl

		protected override void OnComplete()
		{
			base.OnComplete();
			// The save runs only after an error-free result, so a failed action is not written
			// into the scene save.
			if (result.error == null)
			{
				try
				{
					_sceneSaveController.Save();
				}
				catch (InvalidOperationException exc)
				{
					ULog.Error($"Exception during scene save call: {exc}");
				}
			}
		}

		protected override void WillDispose()
		{
			base.WillDispose();

			_inputController = null;
			_sceneSaveController = null;
			_factory = null;
			_investigation = null;
			_mission = null;
			_action = null;
		}

		#endregion

		protected string GetErrorDesc(string message)
		{
			// Prints "null" when _action is missing, as after WillDispose; GetErrorDesc("Failed")
			// gives "Failed [action: " followed by the action's text and "]".
			var actionString = _action != null ? _action.ToString() : "null";
			return message + " [action: " + actionString + "]";
		}
	}
}
