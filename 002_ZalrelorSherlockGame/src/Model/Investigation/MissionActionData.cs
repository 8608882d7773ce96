using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Данные об этапе расследования.
	/// </summary>
	[MoonSharpUserData]
	public class MissionActionData : Data.IData
	{
		/// <summary>
		/// Тип.
		/// </summary>
		public MissionActionType type { get; set; }

		/// <summary>
		/// Таймер действия (в секундах) (имеет смысл только для <see cref="MissionActionType.WithTimer" />).
		/// </summary>
		public int timerSeconds { get; set; } = 0;

		/// <summary>
		/// Идентификатор строки локализации текста поидиационного сообщения.
		/// </summary>
		public string localizedMotivationTextKey { get; set; }

		/// <inheritdoc />
		public override string ToString() => $"MissionActionData{{type={type}, timerSeconds={timerSeconds}}}";
	}
}
