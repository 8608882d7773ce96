/*
 * Marks a tutorial as completed by saving its id together with the current time from the time
 * manager, then completes with that same record as its data.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
	public class SQLiteCompleteTutorialTask : SQLiteServiceMethodTask<ITutorialComplete>
	{
		private ITimeManager _timeManager;
		private string _tutorialId;
		
		public SQLiteCompleteTutorialTask(
			[NotNull] ISQLiteController controller,
			[NotNull] ITimeManager timeManager,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller, tableTaskFactory)
		{
			if (timeManager == null)
				throw new ArgumentNullException("timeManager");

			_timeManager = timeManager;
		}

		public void Setup([NotNull, NotEmpty] string tutorialId)
		{
			// A null or empty id is rejected before SetupComplete, so the save never runs without
			// one.
			if (string.IsNullOrEmpty(tutorialId))
				throw new ArgumentNullOrEmptyException("tutorialId", tutorialId);
			
			_tutorialId = tutorialId;

			SetupComplete();
		}

		/// <summary>
		/// No data has to be loaded first, because DoExecuteMethod builds the record only from the
		/// Setup input and the clock.
		/// </summary>
		protected override void DoAddLoad()
		{
            // Nothing
        }

		protected override void DoExecuteMethod()
		{
            var data = new TutorialCompleteData()
            {
                tutorialId = _tutorialId,
                finished = _timeManager.currentTime
            };

			ExecuteSaveChildTaskAndComplete(tableTaskFactory.CreateSaveCompleteTutorial(data),
				"Save complete tutorial failed.", data, null);
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_timeManager = null;
			_tutorialId = null;
		}
	}
}
