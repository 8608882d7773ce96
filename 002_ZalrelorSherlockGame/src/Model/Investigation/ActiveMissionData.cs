using System;

using Zalrelor.Sherlock.Game.Model.Data;
using SQLite;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Данные активного задания текущего расследования.
	/// </summary>
	[Table("investigation_active_missions")]
	public class ActiveMissionData : IData
	{
		/// <summary>
		/// Порядковый номер задания.
		/// </summary>
		[Unique]
		public ushort num { get; set; }

		/// <summary>
		/// Индекс текущего шага.
		/// </summary>
		public ushort currentAction { get; set; }

		/// <summary>
		/// Дата и время начала текущего шага. Будет UTC-таймштамп, который надо преобразовать в DateTime.
		/// </summary>
		public DateTime actionStarted { get; set; }

		/// <summary>
		/// Дата и время начала задания. Будет UTC-таймштамп, который надо преобразовать в DateTime.
		/// </summary>
		public DateTime timerStarted { get; set; }

		/// <summary>
		/// Признак, что задание является срочным.
		/// </summary>
		public bool speedUp { get; set; }
	}
}
