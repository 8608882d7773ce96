/*
 * Holds cached player key-value records; a null list means they have not been loaded.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.LocalSave;


namespace Zalrelor.Sherlock.Game.Service.SQLite.Data
{
	public class SQLiteCachedData : ISQLiteCachedData
	{
		public IList<PlayerParamEntryData> userParams { get; set; }
	}
}
