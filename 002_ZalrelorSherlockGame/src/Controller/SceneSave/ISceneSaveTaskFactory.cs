using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
	/// <summary>
	/// Creates the tasks that restore a scene, either from saved data or by replaying investigation
	/// script calls.
	/// </summary>
	public interface ISceneSaveTaskFactory : IFactory
	{
		/// <summary>
		/// Создаёт задачу восстановления состояния сцены по данным save-файла.
		/// </summary>
		[NotNull]
		ITask<object> CreateRestoreScene([NotNull] SceneSaveData data);

		/// <summary>
		/// Создаёт задачу восстановления состояния сцены по основанному на вызове инструкций расследования алгоритму.
		/// Применяется, если нет сохранённых данных.
		/// </summary>
		[NotNull]
		ITask<object> CreateRestoreSceneByScript([NotNull] IInvestigation investigation);

		/// <summary>
		/// Collects the script calls that replaying the investigation's progress would make, so a
		/// scene without save data can be restored from them.
		/// </summary>
		[NotNull]
		ITask<InvestigationScriptRestoreCallsData> CreateCollectScriptCallsByInvestigationProceed(
			[NotNull] IInvestigation investigation);
	}
}
