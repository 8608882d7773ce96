using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Data.SaveRecord;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Support.Extension;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Данные текущего расследования.
	/// </summary>
	public class CurrentInvestigationData : SaveRecordData<InvestigationEntryData>
	{
		/// <summary>
		/// Сезон.
		/// </summary>
		public int season { get; set; } = 1;

		/// <summary>
		/// Номер детектива (дела).
		/// </summary>
		public int chapter { get; set; }
		
		/// <summary>
		/// Порядковые номера выполненных расследований.
		/// </summary>
		public int[] completedMissions { get; set; } = new int[0];

		/// <summary>
		/// Текущее актуальное состояние.
		/// </summary>
		public InvestigationState currentState { get; set; }

		/// <summary>
		/// Признак, что телеграмма уже получена.
		/// </summary>
		public bool isGotPrize { get; set; }

		/// <summary>
		/// Данные активных заданий.
		/// </summary>
		[NotForSave, CanBeNull]
		public IList<ActiveMissionData> activeMissions { get; set; }

		/// <summary>
		/// Данные записей детективного журнала.
		/// </summary>
		[NotForSave, CanBeNull]
		public IList<InvestigationLogEntryData> logDataList { get; set; }

		/// <inheritdoc />
		public override string ToString()
		{
			// Only the persisted fields are printed. The mission and log lists are left out.
			return "CurrentInvestigationData{"
				+ "season=" + season
				+ ",chapter=" + chapter
				+ ",completedMissions=" + completedMissions.GetStringRepresentation()
				+ ",currentState=" + currentState
				+ ",isGotPrize=" + isGotPrize
				+ "}";
		}
	}
}
