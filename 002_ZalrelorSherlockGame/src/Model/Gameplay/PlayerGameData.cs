using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Data;
using JetBrains.Annotations;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
	/// <summary>
	/// Данные о партиях в базе данных игрока.
	/// </summary>
	[Table("player_game")]
	public class PlayerGameData : IData
	{
		/// <summary>
		/// Порядковый номер.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int id { get; set; }

		/// <summary>
		/// Номер уровня.
		/// </summary>
		public int level { get; set; }

		/// <summary>
		/// Время запуска уровня.
		/// </summary>
		public DateTime levelStarted { get; set; }

		/// <summary>
		/// Потрачено ходов.
		/// </summary>
		public int moves { get; set; }

		/// <summary>
		/// Количество набранных очков цели.
		/// </summary>
		public int goals { get; set; }

		/// <summary>
		/// Причина завершения игры.
		/// </summary>
		public FinishGameReason reason { get; set; }

		/// <summary>
		/// Сложность уровня.
		/// </summary>
		public LevelDifficulty levelDifficulty { get; set; } = LevelDifficulty.Normal;

		/// <summary>
		/// Строка со списком бустеров.
		/// </summary>
		[PublicAPI]
		public string boosters { get; set; } = string.Empty;
	}
}
