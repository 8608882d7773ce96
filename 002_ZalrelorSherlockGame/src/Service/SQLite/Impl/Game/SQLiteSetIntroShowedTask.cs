/*
 * Records that the intro has been shown, saving the player parameter introShowed through the
 * SQLite task base.
 */
namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
	using JetBrains.Annotations;
	using Zalrelor.Sherlock.Game.Controller.SQLite;
	using Zalrelor.Sherlock.Game.Service.SQLite.Table;

	public class SQLiteSetIntroShowedTask : SQLiteServiceMethodTask<Model.Data.IData>
	{
		public SQLiteSetIntroShowedTask(
			[NotNull] ISQLiteController controller,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller, tableTaskFactory)
		{
		}

		public void Setup()
		{
			this.SetupComplete();
		}

		protected override void DoExecuteMethod()
		{
			// The value is fixed at true, so this task can never clear the flag.
			this.SavePlayerParamAndComplete("introShowed", true);
		}

		/// <summary>
		/// The task holds no state of its own, so disposal, interruption and load hooks do nothing.
		/// </summary>
		protected override void DoManagedDispose()
		{
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoAddLoad()
		{
		}
	}
}
