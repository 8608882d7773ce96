using Zalrelor.Sherlock.Game.Model.Data;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.LocalSave
{
	/// <summary>
	/// Запись параметров игрока в лок. сохранении.
	/// </summary>
	[Table("player_param")]
	public class PlayerParamEntryData : KeyValueData
	{

	}
}
