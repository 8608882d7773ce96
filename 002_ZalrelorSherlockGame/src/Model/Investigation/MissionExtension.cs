using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	public static class MissionExtension
	{
		/// <summary>
		/// Получить тип действия в текущем расследовании.
		/// </summary>
		/// <param name="mission">Расследование.</param>
		/// <returns>Тип этапов.</returns>
		public static MissionActionType GetActionsType([NotNull] this IMission mission)
		{
			// When there is no current action, the first action decides the type. A mission with
			// no actions is treated as Simple.
			var currentAction = mission.currentAction ?? (mission.actions.Length > 0 ? mission.actions[0] : null);
			return currentAction == null ? MissionActionType.Simple : currentAction.type;
		}

		/// <summary>
		/// Получить порядковый номер (индекс) активного действия (или -1 если текущее действие не задано).
		/// </summary>
		/// <param name="mission">Расследование.</param>
		/// <returns>Индекс.</returns>
		public static int GetCurrentActionIndex([NotNull] this IMission mission)
		{
			// Returns -1 when there is no current action. Otherwise the index comes from
			// GetActionIndex.
			var currentAction = mission.currentAction;
			return currentAction != null ? mission.GetActionIndex(currentAction) : -1;
		}
	}
}
