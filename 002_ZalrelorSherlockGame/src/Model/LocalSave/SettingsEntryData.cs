using Zalrelor.Sherlock.Game.Model.Data;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.LocalSave
{
	/// <summary>
	/// Запись настроек в лок. сохранении.
	/// </summary>
	[Table("settings")]
	public class SettingsEntryData : KeyValueData
	{

	}
}
