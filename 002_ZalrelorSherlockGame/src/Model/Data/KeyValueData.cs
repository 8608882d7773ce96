/*
 * One key-value row for SQLite storage; the key is the primary key, so a table holds at most one
 * row per key.
 */
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.Data
{
	public class KeyValueData : IData
	{
		[PrimaryKey]
		public string key { get; set; }

		public string value { get; set; }
		
		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(KeyValueData)}{{{nameof(key)}={key ?? "null"}, {nameof(value)}={value ?? "null"}}}";
		}
	}
}
