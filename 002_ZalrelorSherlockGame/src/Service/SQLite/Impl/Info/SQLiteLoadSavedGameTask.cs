/*
 * Loads a saved game by registering two table loads in DoAddLoad, then merging their results in
 * DoExecuteMethod into one response passed to Succeed. The investigation data goes in directly,
 * while the scene entry, if present, gives its bytes decoded as UTF-8 text and its save date.
 * Setup only marks setup as complete.
 */
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;
using System.Text;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Info
{
	public class SQLiteLoadSavedGameTask : SQLiteServiceMethodTask<LoadSavedGameResponseData>
	{
		#region final

		private LoadedData<SceneSaveEntryData> _sceneEntry;
		private LoadedData<CurrentInvestigationData> _investigationData;

		#endregion

		public SQLiteLoadSavedGameTask([NotNull] ISQLiteController controller,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller,
			tableTaskFactory)
		{
		}

		public void Setup()
		{
			SetupComplete();
		}

		protected override string errorDomain => ServiceErrorCode.domain;

		protected override void DoAddLoad()
		{
			_sceneEntry = AddLoadDataTask(tableTaskFactory.CreateLoadSceneEntryData());
			_investigationData = AddLoadDataTask(tableTaskFactory.CreateLoadInvestigationData(true));
		}

		protected override void DoExecuteMethod()
		{
			var result = new LoadSavedGameResponseData
			{
				investigation = (CurrentInvestigationData) _investigationData
			};
			var e = _sceneEntry.value;

			// With no saved scene entry, sceneSaveData and sceneSaveDate keep their default values
			// and the load still succeeds.
			if (e != null)
			{
				result.sceneSaveData = Encoding.UTF8.GetString(e.data);
				result.sceneSaveDate = e.date;
			}

			Succeed(result);
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			// Dropping both loaded-data references on dispose releases their results.
			_sceneEntry = null;
			_investigationData = null;
		}
	}
}
