using System;

using Zalrelor.Sherlock.Game.Model.Data;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.LocalSave
{
	/// <summary>
	/// Данные сохранения сцены в базе данных.
	/// </summary>
	[Table("scene_save")]
	public class SceneSaveEntryData : IData
	{
		/// <summary>
		/// Уникальный идентификатор.
		/// </summary>
		[Unique]
		public int id { get; set; }
		
		/// <summary>
		/// Дата сохранения.
		/// </summary>
		public DateTime date;

		/// <summary>
		/// Данные.
		/// </summary>
		public byte[] data { get; set; }
	}
}
