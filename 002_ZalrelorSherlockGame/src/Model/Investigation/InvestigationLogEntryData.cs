using System;
using Zalrelor.Sherlock.Support.Extension;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Запись журнала расследования в лок. сохранении.
	/// </summary>
	[Table("investigation_log")]
	public class InvestigationLogEntryData : IInvestigationLogEntry
	{
		/// <inheritdoc />
		[PrimaryKey, AutoIncrement]
		public int id { get; set; }

		/// <inheritdoc />
		public InvestigationLogEntryType logEntryType { get; set; }

		/// <inheritdoc />
		public ushort mission { get; set; }

		/// <inheritdoc />
		public ushort actionIndex { get; set; }

		/// <inheritdoc />
		public DateTime entryDate { get; set; }

		/// <inheritdoc />
		public override string ToString()
			=> "InvestigationLogEntryData{id=" + id + ", logEntryType=" + logEntryType + ", mission=" + mission
			   + ", actionIndex=" + actionIndex + ", entryDate=" + entryDate.GetStringRepresentation() + "}";
	}
}
