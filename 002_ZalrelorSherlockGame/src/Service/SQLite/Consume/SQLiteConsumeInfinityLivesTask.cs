/*
 * Writes a given DateTime into the shared PlayerData infLives field and saves that one entry as a
 * child task. The task succeeds when the save succeeds. Otherwise it fails at the writeData stage
 * with the save error as its parent.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
	public class SQLiteConsumeInfinityLivesTask : SQLiteConsumeTask<object>
	{
		private PlayerData _playerData;
		private DateTime _infTime;

		public SQLiteConsumeInfinityLivesTask([NotNull] ISQLiteController controller,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory,
			[NotNull] PlayerData playerData,
			DateTime infTime) : base(controller,
			tableTaskFactory)
		{
			if (playerData == null) throw new ArgumentNullException(nameof(playerData));
			
			_infTime = infTime;
			_playerData = playerData;
		}

		protected override void DoExecute()
		{
			// The value must be on playerData before the child task is built, because
			// CreateSavePlayerParam reads it from there.
			_playerData.infLives = _infTime;

			this.ExecuteChildTask(CreateSavePlayerParam(_tableTaskFactory, _playerData, "infLives"), OnSavePlayerParamCompleted);
		}

		private void OnSavePlayerParamCompleted(ITaskResult<ITask<object>, object> r)
		{
			// A callback that arrives after the task has left its working phase is dropped, so it
			// neither succeeds nor fails a task that is no longer running.
			if (!this.isWorkingPhase) return;

			if (r.error == null)
			{
				Succeed();
			}
			else
			{
				FailWith((int) TaskStage.writeData, "Save player infinity lives time failed",
					Lang.serviceErrorSaveDataFailedMsg, parentError: r.error);
			}
		}

		protected override void DoInterrupt() { }

		protected override void DoManagedDispose()
		{
			_playerData = null;
			_infTime = default(DateTime);
		}
	}
}
