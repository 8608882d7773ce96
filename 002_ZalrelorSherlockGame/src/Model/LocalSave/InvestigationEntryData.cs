using Zalrelor.Sherlock.Game.Model.Data;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.LocalSave
{
	/// <summary>
	/// Запись расследования в лок. сохранении.
	/// </summary>
	[Table("investigation")]
	public class InvestigationEntryData : KeyValueData
	{

	}
}
